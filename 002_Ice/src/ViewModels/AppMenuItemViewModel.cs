/*
 * Converts a tree of ItemBase menu data into a matching tree of bindable view models, recording
 * each node's depth and whether it is a group that holds children.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ice.Core.DataModel;

namespace Ice.ViewModels
{
    public class AppMenuItemViewModel : PropertyChangedBase
    {
        private string _text;
        private bool _isGrouping;
        private int _level;
        private bool _isExpanded;
        private bool _isSelected;

        public string Text 
        { 
            get { return _text; }
            set 
            {
                _text = value;
                NotifyOfPropertyChange(() => Text);
            }
        }

        /// <summary>
        /// IsGrouping and Level raise no change notifications, so they only take effect when set
        /// before binding, as GetMenuViewModel does.
        /// </summary>
        public bool IsGrouping 
        { 
            get { return _isGrouping; }
            set 
            { 
                _isGrouping = value;
            }
        }

        public int Level
        {
            get { return _level; }
            set 
            { 
                _level = value; 
            }
        }

        public bool IsExpanded 
        { 
            get { return _isExpanded; }
            set 
            { 
                _isExpanded = value;
                NotifyOfPropertyChange(() => IsExpanded);
            }
        }

        public bool IsSelected 
        { 
            get { return _isSelected; } 
            set 
            { 
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        /// <summary>
        /// Groups cannot be selected; only leaf items can.
        /// </summary>
        public bool IsSelectable { get { return !IsGrouping; } }

        public IEnumerable<AppMenuItemViewModel> Items { get; set; }

        public ItemBase DataModel { get; set; }

        /// <summary>
        /// Starts the recursion with the root at level 0.
        /// </summary>
        public static AppMenuItemViewModel GetMenuViewModel(ItemBase item)
        {
            return GetMenuViewModel(item, 0);
        }

        /// <summary>
        /// An ItemGroup becomes a grouping node whose Items holds one child per group item at level
        /// + 1; any other item gets null Items. Example: a group inside a group that holds a leaf
        /// yields levels 0, 1 and 2.
        /// </summary>
        private static AppMenuItemViewModel GetMenuViewModel(ItemBase item, int level)
        {
            var itemGroup = item as ItemGroup;
            var menuItem = new AppMenuItemViewModel
                {
                    Text = item.Title,
                    DataModel = item,
                    IsGrouping = itemGroup != null,
                    Level = level,
                    Items = itemGroup == null ? null : new ObservableCollection<AppMenuItemViewModel>(itemGroup.Items.Select(i => GetMenuViewModel(i, level + 1)))
                };
            return menuItem;
        }


    }
}
