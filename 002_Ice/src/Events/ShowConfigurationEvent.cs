/*
 * Empty event message asking the main view model to open the configuration dialog.
 */
namespace Ice.Events
{
    public class ShowConfigurationEvent
    {
        public ShowConfigurationEvent()
        {
        }
    }
}
