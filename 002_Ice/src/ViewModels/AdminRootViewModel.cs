/*
 * Admin shell that holds one active screen at a time and offers two commands for moving between
 * the user-menus and custom-menus views. The commands do not activate screens themselves; each one
 * only publishes a ShowViewEvent naming its view, on the UI thread, for whatever handles that
 * event.
 */
using Caliburn.Micro;
using Ice.Components;
using Ice.Events;

namespace Ice.ViewModels
{
    public class AdminRootViewModel : Conductor<IScreen>.Collection.OneActive
    {
        private readonly IEventAggregator _events;

        public AdminRootViewModel(IEventAggregator events)
        {
            _events = events;

            ShowUserMenusViewCommand = new ModelCommand
            {
                ExecuteHandler = ShowUserMenusView
            };
            ShowCustomMenusViewCommand = new ModelCommand
            {
                ExecuteHandler = ShowCustomMenusView
            };
        }

        private void ShowUserMenusView()
        {
            _events.PublishOnUIThread(new ShowViewEvent(ViewName.UserMenus));
        }

        private void ShowCustomMenusView()
        {
            _events.PublishOnUIThread(new ShowViewEvent(ViewName.CustomMenus));
        }

        public ModelCommand ShowUserMenusViewCommand { get; private set; }
        public ModelCommand ShowCustomMenusViewCommand { get; private set; }
    }
}
