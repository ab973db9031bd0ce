/*
 * One row in the custom-menu list, which the admin custom-menus screen fills from the menu data
 * and updates after each edit. Only Name, Location and ProgramName raise change notifications, so
 * only edits to those three show up in a bound view without rebuilding the list.
 */
using Caliburn.Micro;
using Ice.Core.DataModel;

namespace Ice.ViewModels
{
    public class CustomMenuItemViewModel : PropertyChangedBase
    {
        private string _name;
        private string _location;
        private string _programName;

        public string AppKey { get; set; }
        public string ParentKey { get; set; }
        public string Key { get; set; }
        public string Name { get { return _name; } set { _name = value; NotifyOfPropertyChange(() => Name); } }
        public string Location { get { return _location; } set { _location = value; NotifyOfPropertyChange(() => Location); } }
        public string ProgramName { get { return _programName; } set { _programName = value; NotifyOfPropertyChange(() => ProgramName); } }
        public ItemProgramType ProgramType { get; set; }
    }
}
