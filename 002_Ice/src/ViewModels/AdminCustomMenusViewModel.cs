/*
 * Lets an administrator list, add, edit and delete custom menu items in the application menu read
 * through IAppMenuReader. Load must run first, because CustomMenuItems and MenuTree build their
 * collections lazily from the loaded menu data and then cache them. Add, Edit and Delete write
 * each change straight to ICustomMenus, mirror it in the cached list and set a changes flag. On
 * deactivation the menu data is re-read and, if the flag is set, a ConfigurationUpdatedEvent is
 * published. Handling that event drops both caches so that the next read rebuilds them.
 */
using Caliburn.Micro;
using Ice.Common.Extensions;
using Ice.Components;
using Ice.Core.Interfaces;
using Ice.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Ice.ViewModels
{
    public class AdminCustomMenusViewModel : Screen
      , IHandle<ConfigurationUpdatedEvent>
    {
        /// <summary>
        /// Configuration key whose value is passed to the edit dialog as CodePrefix in both Add and
        /// Edit.
        /// </summary>
        private const string CodePrefixKey = "CODE-PREFIX";

        private readonly IAppMenuReader _appMenuReader;
        private readonly IWindowManager _windowManager;
        private readonly ICustomMenus _customMenus;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICobolConfig _cobolConfig;
        /// <summary>
        /// Menu root that both cached collections are built from; it stays null until Load runs.
        /// </summary>
        private Core.DataModel.ItemGroup _menuData;
        /// <summary>
        /// Set by each confirmed add, edit or delete and cleared in OnDeactivate once the update
        /// event has been published.
        /// </summary>
        private bool _hasChanges;
        private ObservableCollection<CustomMenuItemViewModel> _customMenuItems;
        private IEnumerable<MenuTreeViewModel> _menuTree;
        private CustomMenuItemViewModel _selectedCustomMenuItem;

        public AdminCustomMenusViewModel(IAppMenuReader appMenuReader,
                                         IWindowManager windowManager,
                                         ICustomMenus customMenus,
                                         IEventAggregator eventAggregator,
                                         ICobolConfig cobolConfig)
        {
            _appMenuReader = appMenuReader;
            _windowManager = windowManager;
            _customMenus = customMenus;
            _eventAggregator = eventAggregator;
            _cobolConfig = cobolConfig;

            EditCommand = new ModelCommand
            {
                ExecuteHandler = Edit,
                CanExecuteHandler = CanEdit
            };

            DeleteCommand = new ModelCommand
            {
                ExecuteHandler = Delete,
                CanExecuteHandler = CanDelete
            };

            AddCommand = new ModelCommand
            {
                ExecuteHandler = Add
            };

            CloseCommand = new ModelCommand
            {
                ExecuteHandler = () => TryClose()
            };
        }

        /// <summary>
        /// Replaces the menu data but leaves the cached lists in place, so they keep showing the
        /// old data until the configuration event clears them.
        /// </summary>
        public void Load()
        {
            _menuData = _appMenuReader.ReadAppMenuData();
        }

        public IEnumerable<CustomMenuItemViewModel> CustomMenuItems
            => _customMenuItems ?? (_customMenuItems = GetCustomMenus(_menuData));

        /// <summary>
        /// Top-level groups become roots with no parent path and no inherited app key, so each one
        /// supplies the AppKey for its whole subtree. This dereferences _menuData, so it throws if
        /// Load has not run.
        /// </summary>
        public IEnumerable<MenuTreeViewModel> MenuTree
            => _menuTree ?? (_menuTree = GetMenuTrees(_menuData.Items.OfType<Core.DataModel.ItemGroup>(), null, null));

        public ModelCommand EditCommand { get; private set; }
        public ModelCommand DeleteCommand { get; private set; }
        public ModelCommand AddCommand { get; private set; }
        public ModelCommand CloseCommand { get; private set; }

        public CustomMenuItemViewModel SelectedCustomMenuItem
        {
            get
            {
                return _selectedCustomMenuItem;
            }

            // Raising CanExecuteChanged lets the Edit and Delete buttons enable or disable as the
            // selection goes between null and an item.
            set
            {
                _selectedCustomMenuItem = value;
                NotifyOfPropertyChange(() => SelectedCustomMenuItem);
                EditCommand.FireCanExecuteChanged();
                DeleteCommand.FireCanExecuteChanged();
            }
        }

        private void Edit()
        {
            var viewModel = new EditCustomMenuItemViewModel
            {
                AppKey = SelectedCustomMenuItem.AppKey,
                ParentKey = SelectedCustomMenuItem.ParentKey,
                Key = SelectedCustomMenuItem.Key,
                Name = SelectedCustomMenuItem.Name,
                Location = SelectedCustomMenuItem.Location,
                ProgramName = SelectedCustomMenuItem.ProgramName,
                ProgramType = SelectedCustomMenuItem.ProgramType,
                CodePrefix = _cobolConfig.GetConfiguredValue(CodePrefixKey),
                MenuTree = MenuTree
            };

            // A null dialog result counts as cancel, so nothing is stored unless the dialog
            // returns true.
            if (_windowManager.ShowDialog(viewModel).GetValueOrDefault())
            {
                // The old entry is removed by its old keys before the new one is added, because
                // the dialog may have moved the item to another app or parent.
                _customMenus.DeleteCustomMenuItem(SelectedCustomMenuItem.AppKey, SelectedCustomMenuItem.ParentKey, SelectedCustomMenuItem.Key);
                _customMenus.AddCustomMenuItem(viewModel.AppKey, viewModel.ParentKey, viewModel.Key, viewModel.Name, viewModel.ProgramName, viewModel.ProgramType);
                SelectedCustomMenuItem.AppKey = viewModel.AppKey;
                SelectedCustomMenuItem.ParentKey = viewModel.ParentKey;
                SelectedCustomMenuItem.Key = viewModel.Key;
                SelectedCustomMenuItem.Name = viewModel.Name;
                SelectedCustomMenuItem.Location = viewModel.Location;
                SelectedCustomMenuItem.ProgramName = viewModel.ProgramName;
                SelectedCustomMenuItem.ProgramType = viewModel.ProgramType;
                _hasChanges = true;
            }
        }

        private bool CanEdit()
        {
            return SelectedCustomMenuItem != null;
        }

        /// <summary>
        /// Relies on CustomMenuItems having already built _customMenuItems, which holds whenever an
        /// item from that list is selected.
        /// </summary>
        private void Delete()
        {
            if(MessageBox.Show("Are you sure you want to delete the selected custom menu item?", "Delete custom menu item?", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
            {
                _customMenus.DeleteCustomMenuItem(SelectedCustomMenuItem.AppKey, SelectedCustomMenuItem.ParentKey, SelectedCustomMenuItem.Key);
                _customMenuItems.Remove(SelectedCustomMenuItem);
                // Clearing the selection also disables Edit and Delete through the setter.
                SelectedCustomMenuItem = null;
                _hasChanges = true;
            }
        }

        private bool CanDelete()
        {
            return SelectedCustomMenuItem != null;
        }

        private void Add()
        {
            var viewModel = new EditCustomMenuItemViewModel
            {
                MenuTree = MenuTree,
                CodePrefix = _cobolConfig.GetConfiguredValue(CodePrefixKey)
            };

            // The new row takes the key returned by AddCustomMenuItem rather than the key typed in
            // the dialog, so the list matches what was stored.
            if (_windowManager.ShowDialog(viewModel).GetValueOrDefault())
            {
                var key = _customMenus.AddCustomMenuItem(viewModel.AppKey, viewModel.ParentKey, viewModel.Key, viewModel.Name, viewModel.ProgramName, viewModel.ProgramType);
                var customMenu = new CustomMenuItemViewModel
                {
                    AppKey = viewModel.AppKey,
                    ParentKey = viewModel.ParentKey,
                    Key = key,
                    Name = viewModel.Name,
                    Location = viewModel.Location,
                    ProgramName = viewModel.ProgramName,
                    ProgramType = viewModel.ProgramType
                };
                _customMenuItems.Add(customMenu);
                SelectedCustomMenuItem = customMenu;
                _hasChanges = true;
            }
        }

        /// <summary>
        /// Runs on every deactivation, whether or not anything changed.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            Load();

            if (_hasChanges)
            {
                // The flag is reset before publishing, so a later deactivation without new edits
                // publishes nothing.
                _hasChanges = false;
                _eventAggregator.PublishOnUIThread(new ConfigurationUpdatedEvent());
            }

            base.OnDeactivate(close);
        }

        /// <summary>
        /// Each path is used as a chain of groups from the root: the element after the root gives
        /// AppKey, the last gives ParentKey, and only items flagged IsCustom are kept. For example,
        /// a path root, Sales, Reports gives AppKey Sales.Key, ParentKey Reports.Key and Location
        /// "Sales -&gt; Reports".
        /// </summary>
        private static ObservableCollection<CustomMenuItemViewModel> GetCustomMenus(Core.DataModel.ItemGroup menuData)
        {
            return new ObservableCollection<CustomMenuItemViewModel>(
                menuData.Paths(a => a.Items.OfType<Core.DataModel.ItemGroup>())
                        .SelectMany(a => a.Last().Items.OfType<Core.DataModel.Item>(), (a, i) => new { p = a, i })
                        .Where(a => a.i.IsCustom)
                        .Select(a => new CustomMenuItemViewModel
                        {
                            AppKey = a.p.Skip(1).First().Key,
                            ParentKey = a.p.Last().Key,
                            Key = a.i.Key,
                            Name = a.i.Title,
                            Location = string.Join(" -> ", a.p.Skip(1).Select(e => e.Title)),
                            ProgramName = a.i.ProgramName,
                            ProgramType = a.i.ProgramType,
                        })
                );
        }

        /// <summary>
        /// Builds one node and recurses into its child groups. For a top-level group "Sales" with
        /// child "Orders", Sales gets Path "Sales", its own key as AppKey and IsSelectable false.
        /// Orders gets Path "Sales -&gt; Orders", Sales's key as AppKey and IsSelectable true, so
        /// only nodes below the top level can be chosen.
        /// </summary>
        private static MenuTreeViewModel GetMenuTree(Core.DataModel.ItemGroup root, string parentPath, string appKey)
        {
            var path = parentPath == null ? root.Title : parentPath + " -> " + root.Title;
            return new MenuTreeViewModel
            {
                Path = path,
                Name = root.Title,
                AppKey = appKey ?? root.Key,
                Key = root.Key,
                Items = GetMenuTrees(root.Items.OfType<Core.DataModel.ItemGroup>(), path, appKey ?? root.Key),
                IsSelectable = parentPath != null
            };
        }
        private static IEnumerable<MenuTreeViewModel> GetMenuTrees(IEnumerable<Core.DataModel.ItemGroup> groups, string parentPath, string appKey)
        {
            // ToList fixes the node objects, so their IsExpanded and IsSelected state survives
            // when bindings enumerate Items again.
            return groups.Select(g => GetMenuTree(g, parentPath, appKey)).ToList();
        }

        /// <summary>
        /// Nulling both caches and raising change notifications makes the bindings read the
        /// properties again, which rebuilds both lists from the current _menuData.
        /// </summary>
        void IHandle<ConfigurationUpdatedEvent>.Handle(ConfigurationUpdatedEvent message)
        {
            _customMenuItems = null;
            _menuTree = null;
            NotifyOfPropertyChange(() => CustomMenuItems);
            NotifyOfPropertyChange(() => MenuTree);
        }
    }
}
