/*
 * Event signalling a changed configuration file; the view models that receive it reload or
 * refresh.
 */
namespace Ice.Events
{
    public class ConfigurationUpdatedEvent
    {
        public bool Completed { get; set; }

    }
}
