/*
 * Plain data holders. A Favorite names an entry within an application and carries an image index
 * and a colour string. A FavoriteGroup collects favorites under a name with an expanded flag.
 */
using System.Collections.Generic;

namespace Ice.Core.DataModel
{
    public class Favorite
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string ApplicationKey { get; set; }
        
        public int ImageIndex { get; set; }
        
        public string ColorValue { get; set; }

    }

    public class FavoriteGroup
    {
        public string Name { get; set; }
        
        public bool IsExpanded { get; set; }
        
        public IEnumerable<Favorite> Favorites { get; set; }
    }
}
