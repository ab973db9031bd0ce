/*
 * Contract for loading, updating and exposing the favorite groups.
 */
using Ice.Core.DataModel;
using System.Collections.Generic;

namespace Ice.Core.Interfaces
{
    public interface IFavoritesModel
    {
        void Load();
        void Update();

        IEnumerable<FavoriteGroup> FavoriteGroups { get; set; }
    }
}
