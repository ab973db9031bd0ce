namespace Ice.Events {
	
	/// <summary>
	/// Sent when we need to update window title. At this point, the method updates when there is a new dataset. 
	/// </summary>
	public class TitleDisplayEvent {
	}
}
