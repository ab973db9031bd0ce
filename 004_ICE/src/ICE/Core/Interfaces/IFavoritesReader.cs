using Ice.Core.DataModel;
using System.Collections.Generic;

namespace Ice.Core.Interfaces
{
    public interface IFavoritesReader
    {
        /// <summary>
        /// Reads favorites from the given favorites file.
        /// </summary>
        /// <returns>List of <see cref="FavoriteGroup"/></returns>
        IEnumerable<FavoriteGroup> ReadFavoritesData(string favoritesPath);
    }
}
