/*
 * Fields shared by menu groups and leaves: key, title, visibility, enabled state and shortcut
 * text, filled from XML attributes.
 */
namespace Ice.Core.DataModel
{
    public class ItemBase
    {
        public string Key { get; set; }

        public string Title { get; set; }
        
        public bool IsVisible { get; set; }
        
        public bool IsEnabled { get; set; }

        public string ShortCut { get; set; }
    }
}
