/*
 * Event message naming a view to activate; the name cannot change after construction.
 */
namespace Ice.Events
{
    public class ShowViewEvent
    {
        public ShowViewEvent(ViewName viewName)
        {
            this.ViewName = viewName;
        }

        public ViewName ViewName { get; private set; }
    }
}
