/*
 * Node of the menu-group tree shown in the custom-item edit dialog, built recursively by the admin
 * custom-menus screen. IsExpanded and IsSelected raise change notifications so a tree view can
 * bind them both ways. IsSelectable is false for top-level application groups.
 */
using System.Collections.Generic;
using Caliburn.Micro;

namespace Ice.ViewModels
{
    public class MenuTreeViewModel : PropertyChangedBase
    {
        private bool _isExpanded;
        private bool _isSelected;

        public string Name { get; set; }
        public string AppKey { get; set; }
        public string Key { get; set; }
        public string Path { get; set; }
        public IEnumerable<MenuTreeViewModel> Items { get; set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { _isExpanded = value; NotifyOfPropertyChange(() => IsExpanded); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; NotifyOfPropertyChange(() => IsSelected); }
        }

        public bool IsSelectable { get; set; }
    }
}
