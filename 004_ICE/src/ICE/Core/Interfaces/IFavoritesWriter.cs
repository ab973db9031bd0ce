using System.Collections.Generic;
using Ice.Core.DataModel;

namespace Ice.Core.Interfaces
{
    public interface IFavoritesWriter
    {
        /// <summary>
        /// Update favorites for logged in group
        /// </summary>
        /// <param name="favoritesPath">path of the favorites file</param>
        /// <param name="favoriteGroups">new favorites data</param>
        void WriteFavoritesData(string favoritesPath, IEnumerable<FavoriteGroup> favoriteGroups);        
    }
}
