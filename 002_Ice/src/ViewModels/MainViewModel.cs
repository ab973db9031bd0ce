/*
 * Conducts the main window's screens, keeping one active at a time, and drives the application
 * menu loaded from the COBOL configuration file. When the view loads, it either shows the
 * configuration dialog (if configuration was never completed) or runs Load. Load fetches the menu,
 * user info, favorites and custom menus, mostly off the UI thread, and then activates the
 * favorites view. Picking a dataset rewrites the stored configuration path and publishes
 * ConfigurationUpdatedEvent, which its own handler answers by running Load again, so startup and
 * dataset switches share one loading path. Item commands launch menu items or turn them into
 * favorites; in classic menu mode they take the item from the selected tree node instead of the
 * command parameter. Closing waits for the favorites save to finish before letting the conductor
 * close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using HE.Utility;
using Ice.Components;
using Ice.Core;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using Ice.Events;
using Ice.Properties;
namespace Ice.ViewModels
{
    public class MainViewModel :
        Conductor<IScreen>.Collection.OneActive,
        IHandle<ShowViewEvent>,
        IHandle<ShowConfigurationEvent>,
        IHandle<ConfigurationUpdatedEvent>,
        IHandle<UseClassicMenuSettingChanged>,
        IHandle<UseStartupVideoChanged>
    {
        private readonly ConfigurationViewModel _configurationView;
        private readonly UserMessages _userMessages;
        private readonly IDuplicateMenuKeysFixer _duplicateMenuKeysFixer;
        private readonly IAppMenuModel _menuModel;
        private readonly IUserContext _userContext;
        private readonly IWindowManager _windowManager;
        private readonly IItemLauncher _itemLauncher;
        private readonly IUrlLauncher _urlLauncher;
        private readonly IEventAggregator _eventAggregator;
        private readonly IReportViewerLauncher _reportViewerLauncher;
        private readonly IUserInfo _userInfo;
        
        /// <summary>
        /// Root of the displayed menu tree; it stays null until LoadMenu assigns the built
        /// view-model tree.
        /// </summary>
        private AppMenuItemViewModel _root;
        private IEnumerable<Dataset> _Datasets;
        private Dataset _LoadedDataset;
        private bool _adminCommandIsVisible;
        private bool _menuIsOpen;
        private bool _loadingIndicatorVisible;
        /// <summary>
        /// The dependencies and child screens are injected; the constructor stores them and builds
        /// the commands, and loads nothing itself.
        /// </summary>
        public MainViewModel(ConfigurationViewModel configurationView, SystemViewModel systemView, 
            FavoritesViewModel favoritesView, SearchViewModel searchView, AdminRootViewModel adminRootView,
            AdminUserMenusViewModel userMenusView, AdminCustomMenusViewModel customMenusView,
            HelpViewModel helpView,
            UserMessages userMessages, IDuplicateMenuKeysFixer duplicateMenuKeysFixer,
            IAppMenuModel menuModel, IUserContext userContext,
            IWindowManager windowManager, IItemLauncher itemLauncher,
            IUrlLauncher urlLauncher, IEventAggregator eventAggregator,
            IReportViewerLauncher reportViewerLauncher,  IUserInfo userInfo)
        {
            _configurationView = configurationView;
            _userMessages = userMessages;
            _duplicateMenuKeysFixer = duplicateMenuKeysFixer;
            _menuModel = menuModel;
            _userContext = userContext;
            _windowManager = windowManager;
            _itemLauncher = itemLauncher;
            _urlLauncher = urlLauncher;
            _eventAggregator = eventAggregator;
            _reportViewerLauncher = reportViewerLauncher;
            _userInfo = userInfo;
            
            // Both item commands share CanPerformMenuItemAction, so in classic mode they depend on
            // the tree selection. UpdateMenuItemCommands raises CanExecuteChanged so bindings
            // re-query it.
            OpenItemCommand = new ModelCommand<AppMenuItemViewModel>
            {
                ExecuteHandler = OnSelectItem,
                CanExecuteHandler = CanPerformMenuItemAction
            };
            
            OpenDatasetCommand = new ModelCommand<Dataset>
            {
                ExecuteHandler = OnOpenDataset
            };

            AddToFavoritesCommand = new ModelCommand<AppMenuItemViewModel>
            {
                ExecuteHandler = OnAddToFavorites,
                CanExecuteHandler = CanPerformMenuItemAction
            };
            
            ShowSystemViewCommand = new ModelCommand
            {
                ExecuteHandler = ShowSystemView
            };

            ShowSearchCommand = new ModelCommand
            {
                ExecuteHandler = ShowSearch
            };

            ShowFavoritesCommand = new ModelCommand
            {
                ExecuteHandler = ShowFavorites
            };
            
            ShowHelpCommand = new ModelCommand
            {
                ExecuteHandler = ShowHelp
            };

            ShowReportsPreviewerCommand = new ModelCommand
            {
                ExecuteHandler = LaunchReportViewer
            };
            
            ShowAdminCommand = new ModelCommand
            {
                ExecuteHandler = ShowAdminRootView
            };

            ExpandAllCommand = new ModelCommand
            {
                ExecuteHandler = ExpandAllMenus
            };

            CollapseAllCommand = new ModelCommand
            {
                ExecuteHandler = CollapseAllMenus
            };

            // The child screens are held here but become active only through ShowNamedView.
            SystemView = systemView;
            SearchView = searchView;
            FavoritesView = favoritesView;
            HelpView = helpView;
            AdminRootView = adminRootView;
            AdminUserMenusView = userMenusView;
            AdminCustomMenusView = customMenusView;
        }

        private void CollapseAllMenus()
        {
            CollapseAllMenus(AppMenuRoot);
        }

        /// <summary>
        /// Recurses only through grouping nodes: a leaf returns at once, and a grouping is
        /// collapsed before its children are visited depth-first, so every nested group is
        /// collapsed.
        /// </summary>
        private void CollapseAllMenus(AppMenuItemViewModel menuItem)
        {
            if(menuItem.IsGrouping == false)
                return;

            menuItem.IsExpanded = false;

            foreach (var childMenuItem in menuItem.Items)
            {
                CollapseAllMenus(childMenuItem);
            }
        }

        private void ExpandAllMenus()
        {
            ExpandAllMenus(AppMenuRoot);
        }

        /// <summary>
        /// Mirrors CollapseAllMenus, setting IsExpanded to true on every grouping at any depth.
        /// </summary>
        private void ExpandAllMenus(AppMenuItemViewModel menuItem)
        {
            if (menuItem.IsGrouping == false)
                return;

            menuItem.IsExpanded = true;

            foreach (var childMenuItem in menuItem.Items)
            {
                ExpandAllMenus(childMenuItem);
            }
        }

        /// <summary>
        /// Any failure is logged and shown in the user message area with the full exception text,
        /// instead of escaping the command.
        /// </summary>
        private void LaunchReportViewer()
        {
            try
            {
                _reportViewerLauncher.LaunchReportViewer();
            }
            catch (Exception x)
            {
                this.Log().Debug("Launch item exception: {0}", x);
                _userMessages.DisplayMessage(string.Format("An unexpected error occurred: {0}", x.ToString()), UserMessageType.Error);
            }
        }

        private void OnOpenDataset( Dataset dataset )
        {
            LoadFromDataset( dataset );
        }

        /// <summary>
        /// The dataset's config path becomes the current configuration before the event goes out,
        /// so the reload triggered by ConfigurationUpdatedEvent reads the new path from
        /// Settings.Default; Save also persists it for later sessions. No loading happens in this
        /// method.
        /// </summary>
        private void LoadFromDataset( Dataset dataset )
        {
            Settings.Default.CobolConfigFileLocation = dataset.ConfigPath;
            Settings.Default.Save();
            _eventAggregator.PublishOnUIThread(new ConfigurationUpdatedEvent());
        }

        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            
            // Show configuration if needed. It sends an event when its close button is 
            // pressed so we can load the menus.
            if (Settings.Default.ConfigurationCompleted == false)
            {
                ShowConfigurationDialog();
            }
            else
            {
                // Load catches its own loading errors and turns them into the configuration
                // dialog, so nothing is caught here.
                await Load();
            }
        }

        /// <summary>
        /// The continuation runs however the save task ends, including when it faults, so a failed
        /// favorites upload still lets the window close.
        /// </summary>
        public override void CanClose(Action<bool> callback)
        {
            // Cannot show a dialog in CanClose. Not because it doesn't 
            // work, but because in the event the dialog cannot be shown
            // we hang on the screen forever.
            
            // upload the favorites
            Save().ContinueWith(t =>
            {
                base.CanClose(callback);
            });
        }

        #region Bindable properties
        public SystemViewModel SystemView { get; private set; }

        public FavoritesViewModel FavoritesView { get; private set; }

        public SearchViewModel SearchView { get; private set; }

        public HelpViewModel HelpView { get; private set; }

        public AdminRootViewModel AdminRootView { get; private set; }

        public AdminUserMenusViewModel AdminUserMenusView { get; private set; }

        public AdminCustomMenusViewModel AdminCustomMenusView { get; private set; }

        public AppMenuItemViewModel AppMenuRoot
        {
            get { return _root; }
            set
            {
                
                _root = value;
                NotifyOfPropertyChange(() => AppMenuRoot);
            }
        }

        /// <summary>
        /// HasDatasets is derived from this field, so both properties are notified together.
        /// </summary>
        public IEnumerable<Dataset> Datasets
        {
            get { return _Datasets; }
            set 
            { 
                _Datasets = value;
                NotifyOfPropertyChange(() => Datasets);
                NotifyOfPropertyChange(() => HasDatasets);
            }
        }

        /// <summary>
        /// False both before any load (the field is null) and when the menu model supplies an empty
        /// sequence.
        /// </summary>
        public bool HasDatasets
        {
            get { return _Datasets != null && _Datasets.Any(); }
        }

        public Dataset LoadedDataset
        {
            get { return _LoadedDataset; }
            set
            {
                _LoadedDataset = value;
                NotifyOfPropertyChange(() => LoadedDataset);
            }
        }



        public bool AdminCommandIsVisible
        {
            get { return _adminCommandIsVisible; }
            set
            {
                _adminCommandIsVisible = value;
                NotifyOfPropertyChange(() => AdminCommandIsVisible);
            }
        }

        /// <summary>
        /// One open flag backs both menu styles; the two derived flags are notified with it so that
        /// whichever style is active follows.
        /// </summary>
        public bool MenuIsOpen
        {
            get { return _menuIsOpen; }
            set 
            { 
                _menuIsOpen = value;
                NotifyOfPropertyChange(() => MenuIsOpen);
                NotifyOfPropertyChange(() => FlyoutMenuIsOpen);
                NotifyOfPropertyChange(() => ClassicMenuIsOpen);
            }
        }

        /// <summary>
        /// Reads true only while the menu is open and the flyout style is in use, and ignores
        /// writes in classic mode. Example: UseClassicMenu true and MenuIsOpen true give
        /// FlyoutMenuIsOpen false and ClassicMenuIsOpen true.
        /// </summary>
        public bool FlyoutMenuIsOpen
        {
            get { return MenuIsOpen && UseClassicMenu == false; }
            set
            {
                if (UseClassicMenu == false)
                    MenuIsOpen = value;
            }
        }

        /// <summary>
        /// Counterpart of FlyoutMenuIsOpen: it reports and accepts changes to the shared flag only
        /// while the classic style is on.
        /// </summary>
        public bool ClassicMenuIsOpen
        {
            get { return MenuIsOpen && UseClassicMenu; }
            set
            {
                if (UseClassicMenu)
                    MenuIsOpen = value;
            }
        }

        /// <summary>
        /// Read from settings on every get. Bindings learn of a change only through the
        /// UseClassicMenuSettingChanged handler.
        /// </summary>
        public bool UseClassicMenu { get { return Settings.Default.UseClassicMenu; } }

        public bool UseStartupVideo { get { return Settings.Default.UseStartupVideo; } }

        #endregion

        #region Public methods
        /// <summary>
        /// Searches the whole tree for the selected node and does nothing when none is selected.
        /// The busy state is set only when there is an item to launch.
        /// </summary>
        public void OpenSelectedMenuItem()
        {
            var selectedNode = GetSelectedTreeNode(AppMenuRoot.Items);
            if (selectedNode == null)
                return;

            UIServices.SetBusyState();
            LaunchItem(selectedNode);
        }

        /// <summary>
        /// Call this when the tree selection changes, because in classic mode both commands'
        /// enablement depends on it.
        /// </summary>
        public void UpdateMenuItemCommands()
        {
            AddToFavoritesCommand.FireCanExecuteChanged();
            OpenItemCommand.FireCanExecuteChanged();
        }


        public ModelCommand<AppMenuItemViewModel> OpenItemCommand { get; private set; }

        public ModelCommand<AppMenuItemViewModel> AddToFavoritesCommand { get; private set; }

        public ModelCommand ShowSystemViewCommand { get; private set; }

        public ModelCommand ShowSearchCommand { get; private set; }

        public ModelCommand ShowFavoritesCommand { get; private set; }
        
        public ModelCommand ShowHelpCommand { get; private set; }

        public ModelCommand ExpandAllCommand { get; private set; }

        public ModelCommand CollapseAllCommand { get; private set; }


        #endregion

        #region Private methods
        /// <summary>
        /// In flyout mode the comparison is against the whole modifier set, so only Ctrl on its own
        /// adds a favorite. Ctrl+Shift, for example, launches the item instead.
        /// </summary>
        protected virtual void OnSelectItem(AppMenuItemViewModel model)
        {
            if (UseClassicMenu)
            {
                // In classic mode the command parameter is ignored. CanPerformMenuItemAction keeps
                // the command disabled until a tree node is selected.
                var selectedNode = GetSelectedTreeNode(AppMenuRoot.Items);
                LaunchItem(selectedNode);
            }
            else
            {
                bool ctrlIsDown = Keyboard.Modifiers == ModifierKeys.Control;
                if (ctrlIsDown)
                {
                    AddItemToFavorites(model);
                }
                else
                {
                    LaunchItem(model);
                }
            }
        }

        /// <summary>
        /// Only nodes whose data model is an Item become favorites; other nodes are skipped
        /// silently. The favorite copies the item's key, title and application key and is handed
        /// off by event, so this class keeps no favorites list.
        /// </summary>
        private void AddItemToFavorites(AppMenuItemViewModel model)
        {
            var item = model.DataModel as Item;
            if (item == null)
                return;
            // Create favorite from selected item
            var favorite = new Favorite()
            {
                Id = item.Key,
                Name = item.Title,
                ApplicationKey = item.ApplicationKey
            };
            // Send add event
            var message = new AddFavoriteEvent() { DataModel = favorite};
            _eventAggregator.PublishOnUIThread(message);
        }

        /// <summary>
        /// In flyout mode the action is always allowed, because the parameter carries the item. In
        /// classic mode the menu must be loaded and a node selected, since the handlers then read
        /// the selection instead.
        /// </summary>
        private bool CanPerformMenuItemAction(AppMenuItemViewModel model)
        {
            return UseClassicMenu == false || (AppMenuRoot != null && GetSelectedTreeNode(AppMenuRoot.Items) != null);
        }

        private void OnAddToFavorites(AppMenuItemViewModel model)
        {
            if (UseClassicMenu)
            {
                var selectedNode = GetSelectedTreeNode(AppMenuRoot.Items);
                AddItemToFavorites(selectedNode);
            }
            else
            {
                AddItemToFavorites(model);
            }

        }

        /// <summary>
        /// Pre-order depth-first search: a node is checked before its children, and only groupings
        /// are descended into. Example: if unselected group A holds selected leaf B and a later
        /// top-level leaf C is also selected, B is returned. Returns null when nothing is selected
        /// or the sequence is empty.
        /// </summary>
        private static AppMenuItemViewModel GetSelectedTreeNode(IEnumerable<AppMenuItemViewModel> nodes)
        {
            foreach (var menuItem in nodes)
            {
                if (menuItem.IsSelected)
                    return menuItem;

                if (menuItem.IsGrouping)
                {
                    var result = GetSelectedTreeNode(menuItem.Items);
                    if (result != null)
                        return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Nodes whose data model is not an Item are ignored. A Win32Exception is caught before the
        /// general case and shown in a modal box with only its message; any other exception goes to
        /// the user message area with full details.
        /// </summary>
        private void LaunchItem(AppMenuItemViewModel model)
        {
            try
            {
                var item = model.DataModel as Item;
                if (item != null)
                {
                    _itemLauncher.LaunchItem(item);
                }
            }
            catch (System.ComponentModel.Win32Exception x)
            {
                this.Log().Debug("LaunchItem exception: {0}", x.Message);
                MessageBox.Show(x.Message, "Error Opening Item", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception x)
            {
                this.Log().Debug("Launch item exception: {0}", x);
                _userMessages.DisplayMessage(string.Format("An unexpected error occurred: {0}", x.ToString()), UserMessageType.Error);
            }
        }

        #endregion

        #region Displaying menu items
        /// <summary>
        /// Set to true by Load and Save around their work and cleared in their finally blocks.
        /// </summary>
        public bool LoadingIndicatorVisible
        {
            get { return _loadingIndicatorVisible; }
            set
            {
                _loadingIndicatorVisible = value;
                NotifyOfPropertyChange(() => LoadingIndicatorVisible);
            }
        }
        /// <summary>
        /// The duplicate-key correction, the menu load, the user info load and the view-model tree
        /// build each run on the thread pool and are awaited one after another, so they run in that
        /// order. The bindable properties are assigned after the awaits, back on the calling
        /// context.
        /// </summary>
        private async Task LoadMenu()
            {
            var path = Settings.Default.CobolConfigFileLocation;

            // A path equal to this fixed literal, or one naming no existing file, stops loading
            // with a plain Exception. Load then reopens the configuration dialog with "An
            // unexpected error has occurred: Could not locate COBOL configuration file."
            if (path == "C:\\tmp\\NoCblconfiSelected" || !System.IO.File.Exists(path))
                {
                throw new Exception("Could not locate COBOL configuration file.");
                }
            await Task.Run(() =>
                {
                 _duplicateMenuKeysFixer.AttemptToCorrectDuplicateKeys();
                    });

            await Task.Run(() =>
                {
                 _menuModel.Load();
                    });
            
            await Task.Run(() =>
                {
                _userInfo.Load();
                    });

            var root = _menuModel.Root;
            var viewModel = await Task.Run(() => AppMenuItemViewModel.GetMenuViewModel(root));

            AppMenuRoot = viewModel;
            Datasets = _menuModel.Datasets;
            
            LoadedDataset = _menuModel.LoadedDataset;
                
            // A missing current user hides the admin command instead of failing.
            AdminCommandIsVisible = _userInfo.CurrentUser != null && _userInfo.CurrentUser.IsPrilarexCentralAdmin; // condition to determine permission to see admin

               
        }

        #endregion

        #region Configuration
        private void ShowConfigurationDialog()
        {
            ShowConfigurationDialog(null);
        }

        /// <summary>
        /// ShowDialog is modal, so the completion check reads the dialog's final state. The same
        /// dialog instance is reused, and the parameterless overload passes null to clear any text
        /// left by an earlier failure. This method never loads menus itself.
        /// </summary>
        private void ShowConfigurationDialog(string message)
        {
            _configurationView.MessageText = message;
            _windowManager.ShowDialog(_configurationView);
        
            if( _configurationView.ConfigurationCompleted == false )
            {                       
                _userMessages.DisplayMessage("Central Pro has not been configured.", UserMessageType.Error);
            }
        }
        #endregion

        #region ShowView command methods
        /// <summary>
        /// Each show command maps to one ViewName and goes through ShowNamedView, so the active
        /// screen's veto always applies.
        /// </summary>
        private void ShowSystemView()
        {
            ShowNamedView(ViewName.System);
        }

        private void ShowSearch()
        {
            ShowNamedView(ViewName.Search);
        }

        private void ShowFavorites()
        {
            ShowNamedView(ViewName.Favorites);
        }

        private void ShowHelp()
        {
            ShowNamedView(ViewName.Help);
        }

        private void ShowAdminRootView()
        {
            ShowNamedView(ViewName.Admin);
        }
        #endregion

        #region Load and save favorites
        /// <summary>
        /// Loads menu, favorites, etc.
        /// </summary>
        private async Task Load()
        {
            // Menu, favorites and custom menus load in sequence, and a failure at any step skips
            // the steps after it. The indicator is cleared in finally, and the favorites view is
            // still activated afterwards even when loading failed.
            try
            {
                LoadingIndicatorVisible = true;
                await LoadMenu();
                await FavoritesView.Load();

                await Task.Run(() =>
                    {
                      AdminCustomMenusView.Load();
                    });
            }
            catch (UserException x)
            {
                this.Log().Debug("User exception: {0}", x);
                var innerUserException = x;
                // Unwraps nested UserExceptions down to the deepest one in an unbroken chain.
                // Example: UserException A wrapping UserException B wrapping an IOException shows
                // B's message.
                while ((innerUserException.InnerException as UserException) != null)
                {
                    innerUserException = (UserException)innerUserException.InnerException;
                }
                ShowConfigurationDialog(innerUserException.Message);
            }
            catch (Exception x)
            {
                // Every other failure, including the missing-configuration exception thrown by
                // LoadMenu, reopens the configuration dialog showing only the exception's message.
                ShowConfigurationDialog(String.Format("An unexpected error has occurred: {0}", x.Message));
            }
            finally
            {
                LoadingIndicatorVisible = false;
            }

            // Show the favorites view
            ShowNamedView(ViewName.Favorites);
        }

        /// <summary>
        /// Because the indicator is reset in finally, a failed save still clears it. The exception
        /// still reaches the caller, and CanClose's continuation does not inspect it.
        /// </summary>
        private async Task Save()
        {
            LoadingIndicatorVisible = true;
            try
            {
                await FavoritesView.SaveAsync();
            }
            finally
            {
                LoadingIndicatorVisible = false;
            }
        }
        #endregion

        #region Navigation methods
        /// <summary>
        /// A refusal from the active screen keeps it in place without any message. Screens that do
        /// not implement IConfirmInactivate never block navigation.
        /// </summary>
        private void ShowNamedView(ViewName viewName)
        {
            // Determine whether the current view will allow us to 
            // navigate away from it.
            bool canShowNewView = true;
            var currentView = ActiveItem as IConfirmInactivate;
            if (currentView != null)
            {
                canShowNewView = currentView.CanInactivate();
            }

            // Change the view if the current one allows us to
            if (canShowNewView)
            {
                this.ActivateItem(GetNamedView(viewName));
            }
        }

        

        /// <summary>
        /// Returns the screen instances injected in the constructor, so every switch reuses the
        /// same objects. UserMenus and CustomMenus have no command in this class and are reached
        /// only through ShowViewEvent. An unlisted value throws InvalidOperationException.
        /// </summary>
        private IScreen GetNamedView(ViewName viewName)
        {
            switch(viewName)
            {
                case ViewName.Favorites:
                    return FavoritesView;

                case ViewName.Search:
                    return SearchView;

                case ViewName.System:
                    return SystemView;

                case ViewName.Admin:
                    return AdminRootView;
                
                case ViewName.UserMenus:
                    return AdminUserMenusView;

                case ViewName.CustomMenus:
                    return AdminCustomMenusView;
                
                case ViewName.Help:
                    return HelpView;
            }

            throw new InvalidOperationException("Unknown view.");
        }
        #endregion

        #region Event handlers
        void IHandle<ShowViewEvent>.Handle(ShowViewEvent message)
        {
            ShowNamedView(message.ViewName);
        }

        void IHandle<ShowConfigurationEvent>.Handle(ShowConfigurationEvent message)
        {
            ShowConfigurationDialog();
        }


        public ModelCommand<Dataset> OpenDatasetCommand { get; private set; }

        public ModelCommand ShowReportsPreviewerCommand { get; private set; }

        public ModelCommand ShowAdminCommand { get; private set; }


        /// <summary>
        /// Load handles its own loading errors, so the title event is published after every reload
        /// attempt, whether it succeeded or failed.
        /// </summary>
        async void IHandle<ConfigurationUpdatedEvent>.Handle(ConfigurationUpdatedEvent message)
        {
            // user submitted new config file so reload
            await Load();

            // Since we are changing configuration we need to display the title since the subject could have been changed.
            _eventAggregator.PublishOnUIThread(new TitleDisplayEvent());
        }

        /// <summary>
        /// Closing the shared menu makes both derived flags false whatever the style, so the
        /// notifications the MenuIsOpen setter already raised stay correct. Notifying
        /// UseClassicMenu then lets bindings switch style.
        /// </summary>
        void IHandle<UseClassicMenuSettingChanged>.Handle(UseClassicMenuSettingChanged message)
        {
            MenuIsOpen = false;
            NotifyOfPropertyChange(() => MenuIsOpen);
            NotifyOfPropertyChange(() => UseClassicMenu);
        }

        /// <summary>
        /// UseStartupVideo reads settings on each get, so raising a notification is all that is
        /// needed.
        /// </summary>
        void IHandle<UseStartupVideoChanged>.Handle(UseStartupVideoChanged message)
        {
            NotifyOfPropertyChange(() => UseStartupVideo);
        }
        #endregion
    }
}
