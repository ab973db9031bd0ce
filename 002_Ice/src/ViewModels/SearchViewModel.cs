/*
 * Searches the application menu and lets the user open a result or add it as a favorite. The menu
 * view model is built from the menu model's root on first use and then reused for every search.
 * Changing FilterText re-raises FilteredItems so that bound lists query it again. Choosing a
 * result launches the item or, with Control held, publishes an AddFavoriteEvent, and the search
 * closes either way.
 */
using Caliburn.Micro;
using Ice.Common;
using Ice.Common.Extensions;
using Ice.Components;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using Ice.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ice.ViewModels
{
    public class SearchViewModel : Screen
    {
        private readonly IAppMenuModel _menuModel;
        private readonly Lazy<AppMenuItemViewModel> _menuViewModel;
        private readonly IItemLauncher _itemLauncher;
        private readonly IEventAggregator _eventAggregator;

        public SearchViewModel(IAppMenuModel menuModel, IItemLauncher itemLauncher, IEventAggregator eventAggregator)
        {
            CloseCommand = new ModelCommand { ExecuteHandler = Close };
            _eventAggregator = eventAggregator;
            _menuModel = menuModel;
            _itemLauncher = itemLauncher;
            // The menu tree is not built until the first non-empty filter reads it.
            _menuViewModel = new Lazy<AppMenuItemViewModel>(() => AppMenuItemViewModel.GetMenuViewModel(_menuModel.Root));
        }

        public void PublishEvent(AddFavoriteEvent ev)
        {
            _eventAggregator.PublishOnUIThread(ev);
        }

        private string _filterText;
        public string FilterText
        {
            get { return _filterText; }
            set { _filterText = value; UpdateFilter(); }
        }

        private void UpdateFilter()
        {
            NotifyOfPropertyChange(() => FilterText);
            NotifyOfPropertyChange(() => FilteredItems);
        }

        /// <summary>
        /// Recomputed on every read. Each menu path drops its first element and is kept if any
        /// remaining element's text contains the filter. At most 20 paths are returned, and an
        /// empty filter returns none.
        /// </summary>
        public IEnumerable<IEnumerable<AppMenuItemViewModel>> FilteredItems
        {
            get
            {
                if (!string.IsNullOrEmpty(_filterText))
                {
                    return
                        _menuViewModel.Value.Paths(a => a.Items)
                            .Select(a => a.Skip(1).ToList())
                            .Where(a => a.Any(i=>i.Text.StringContains(_filterText)))
                            .Take(20);
                }
                return System.Linq.Enumerable.Empty<IEnumerable<AppMenuItemViewModel>>();
            }
        }

        /// <summary>
        /// Clears the filter on every activation, so the result list starts empty.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            FilterText = string.Empty;
        }

        /// <summary>
        /// Returns a group's children, or an empty sequence for anything that is not a group.
        /// </summary>
        private static IEnumerable<ItemBase> GetChildItems(ItemBase parent)
        {
            var parentGroup = parent as ItemGroup;
            if (parentGroup == null)
                return System.Linq.Enumerable.Empty<ItemBase>();
            return parentGroup.Items;
        }

        public void Close()
        {
            TryClose();
        }

        /// <summary>
        /// Handles only a single newly selected path. Its last element is the chosen entry, and
        /// only an entry that wraps an Item is acted on, so groups are ignored. Failures are logged
        /// and shown to the user instead of propagating.
        /// </summary>
        public void SelectItem(SelectionChangedEventArgs args)
        {
            try
            {
                if (args != null && args.AddedItems.Count == 1)
                {
                    var item = ((IEnumerable<AppMenuItemViewModel>)args.AddedItems[0]).Last().DataModel as Item;
                    if (item != null)
                        OnSelectItem(item);
                }
            }
            catch (Exception x)
            {
                this.Log().Debug("LaunchItem exception: {0}", x);
                System.Windows.MessageBox.Show(x.Message, "Error Opening Item", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Control must be the only modifier held; Control with Shift launches the item instead.
        /// The favorite's Id is taken from the item's Key.
        /// </summary>
        protected virtual void OnSelectItem(Item model)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                var favorite = new Favorite { Id = model.Key, Name = model.Title, ApplicationKey = model.ApplicationKey };
                var ev = new AddFavoriteEvent { DataModel = favorite };
                _eventAggregator.PublishOnUIThread(ev);
            }
            else
            {
                _itemLauncher.LaunchItem(model);
            }
            Close();
        }

        public ModelCommand CloseCommand { get; private set; }
    }
}
