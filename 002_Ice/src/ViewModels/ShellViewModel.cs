/*
 * Top-level conductor that activates the injected MainViewModel and shows a dismissible message
 * banner filled from UserMessageEvent. It builds the window title from the configured WINDOW-TITLE
 * value, refreshing it on TitleDisplayEvent. The Search and Favorites commands only publish
 * ShowViewEvent on the UI thread, leaving the view switch to whichever handler receives it.
 */
using System;
using Caliburn.Micro;
using System.Runtime.CompilerServices;
using Ice.Components;
using Ice.Core.Interfaces;
using Ice.Events;
using Ice.Views;

namespace Ice.ViewModels
{
    public class ShellViewModel : Conductor<IScreen>, IHandle<UserMessageEvent>, IHandle<TitleDisplayEvent>
    {
        private string _userMessageText;
        private UserMessageType _userMessageType;
        private bool _userMessageIsVisible;

        private readonly ICobolConfig _cobolConfig;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Base title; any configured window title is appended to it after " - ".
        /// </summary>
        private readonly String _defaultDisplayName = "Central Pro";

		public ShellViewModel(MainViewModel mainView, ICobolConfig cobolConfig, IEventAggregator eventAggregator)
		{
		 	_cobolConfig = cobolConfig;
			_eventAggregator = eventAggregator;

            // Needs _cobolConfig, so it runs only after the fields above are assigned.
            UpdateDisplayName();
            
			SearchCommand = new ModelCommand
			{
				ExecuteHandler = Search
			};

			FavoritesCommand = new ModelCommand
			{
				ExecuteHandler = Favorites
			};

            MainView = mainView;
		 }

		private void Search()
		{
			_eventAggregator.PublishOnUIThread(new ShowViewEvent(ViewName.Search));
		}

		private void Favorites()
		{
			_eventAggregator.PublishOnUIThread(new ShowViewEvent(ViewName.Favorites));
		}

        protected override void OnActivate()
        {
            base.OnActivate();
            // Re-activates MainView each time the shell is activated.
            ActivateItem(MainView);
        }

        public string UserMessageText
        {
            get { return _userMessageText; }
            set
            {
                _userMessageText = value;
                NotifyOfPropertyChange(() => UserMessageText);
            }
        }

        public UserMessageType UserMessageType
        {
            get { return _userMessageType; }
            set
            {
                _userMessageType = value;
                NotifyOfPropertyChange(() => UserMessageType);
            }
        }

        public bool UserMessageIsVisible
        {
            get { return _userMessageIsVisible; }
            set
            {
                _userMessageIsVisible = value;
                NotifyOfPropertyChange(() => UserMessageIsVisible);
            }
        }

        public MainViewModel MainView { get; private set; }

        /// <summary>
        /// Each message overwrites the previous one and keeps the banner visible until
        /// CloseUserMessage hides it.
        /// </summary>
        public void Handle(UserMessageEvent message)
        {
            UserMessageText = message.MessageText;
            UserMessageType = message.MessageType;
            UserMessageIsVisible = true;
        }

        public void CloseUserMessage()
        {
            UserMessageIsVisible = false;
        }

        public ModelCommand SearchCommand { get; set; }

        public ModelCommand FavoritesCommand { get; set; }

        public void UpdateDisplayName()
        {
            // A null value is treated as empty. For example, "  Test  " gives the default name
            // plus " - Test", while blank or whitespace-only values leave the default name alone.
            var incodeTitle = (_cobolConfig.GetConfiguredValue("WINDOW-TITLE") ?? "");
            if (!String.IsNullOrEmpty(incodeTitle.Trim()))
            {
                DisplayName = _defaultDisplayName + " - " + incodeTitle.Trim();
            }
            else
            {
                DisplayName = _defaultDisplayName;
            }
        }

        /// <summary>
        /// Explicit implementation, so the title refresh runs only through the TitleDisplayEvent
        /// handler interface.
        /// </summary>
        void IHandle<TitleDisplayEvent>.Handle(TitleDisplayEvent message)
        {
            UpdateDisplayName();
        }
    }
}
