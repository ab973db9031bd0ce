/*
 * Holds the favorite groups in memory between file reads and writes: Load replaces FavoriteGroups
 * with what IFavoritesReader returns for IAppPaths' favorites location, and Update writes the
 * current FavoriteGroups back through IFavoritesWriter. The location is read at each call, and
 * FavoriteGroups stays null until Load runs or a caller sets it.
 */
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using System.Collections.Generic;

namespace Ice.Core.Components
{
    /// <summary>
    /// Base implementation of IFavoritesModel over the favorites file named by IAppPaths
    /// </summary>
    public class FavoritesModel : IFavoritesModel
    {
        private readonly IAppPaths _appPaths;
        private readonly IFavoritesReader _favoritesReader;
        private readonly IFavoritesWriter _favoritesWriter;

        public FavoritesModel(IAppPaths appPaths, IFavoritesReader favoritesReader, IFavoritesWriter favoritesWriter)
        {
            _appPaths = appPaths;
            _favoritesReader = favoritesReader;
            _favoritesWriter = favoritesWriter;
        }

        public void Load()
        {
            FavoriteGroups = _favoritesReader.ReadFavoritesData(_appPaths.FavoritesLocation);
        }

        public void Update()
        {
            _favoritesWriter.WriteFavoritesData(_appPaths.FavoritesLocation, FavoriteGroups);
        }

        public IEnumerable<FavoriteGroup> FavoriteGroups { get; set; }
    }
}
