namespace Ice.Events
{
    /// <summary>
    /// Sent when the use startup video setting has changed.
    /// </summary>
    class UseStartupVideoChanged
    {
    }
}
