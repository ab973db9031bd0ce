/*
 * Builds the favorite groups from the favorites XML: each group element becomes a FavoriteGroup
 * and each of its item elements a Favorite, in document order. The lists are built at once, and a
 * missing file gives an empty list rather than an error.
 */
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using Ice.Core.Internal;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Ice.Core.Components
{
    /// <summary>
    /// Reads the favorites file that FavoritesWriter writes
    /// </summary>
    public class FavoritesReader : IFavoritesReader
    {
        public IEnumerable<FavoriteGroup> ReadFavoritesData(string favoritesPath)
        {
            if (!File.Exists(favoritesPath))
            {
                return new List<FavoriteGroup>();
            }

            // Example: <item id="7" app="AR">Invoices</item> gives Id 7, ApplicationKey AR and
            // Name Invoices; the (int?) cast of a missing imageIndex is null, so ImageIndex falls
            // back to 0.
            return XDocument.Load(favoritesPath).Element("favorites").Elements("group")
                .Select(g => new FavoriteGroup
                {
                    Name = g.Attribute("name").ValueOrNull(),
                    IsExpanded = g.Attribute("expanded").ReadBool(),
                    Favorites = g.Elements("item").Select(i => new Favorite
                    {
                        Id = i.Attribute("id").ValueOrNull(),
                        ApplicationKey = i.Attribute("app").ValueOrNull(),
                        ImageIndex = (int?)i.Attribute("imageIndex") ?? 0,
                        ColorValue = i.Attribute("backgroundColor").ValueOrNull(),
                        Name = i.Value
                    }).ToList()
                })
                .ToList();
        }
    }
}
