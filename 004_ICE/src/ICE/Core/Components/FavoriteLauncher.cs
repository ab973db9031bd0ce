using Ice.Core.DataModel;
using Ice.Core.Interfaces;

namespace Ice.Core.Components
{
    /// <summary>
    /// Base implementation of IFavoriteLauncher - finds the favorite's menu item and launches it
    /// </summary>
    public class FavoriteLauncher : IFavoriteLauncher
    {
        private readonly IAppMenuModel _appMenuModel;
        private readonly IItemLauncher _itemLauncher;

        public FavoriteLauncher(IAppMenuModel appMenuModel, IItemLauncher itemLauncher)
        {
            _appMenuModel = appMenuModel;
            _itemLauncher = itemLauncher;
        }

        public void LaunchFavorite(Favorite favorite)
        {
            _itemLauncher.LaunchItem(_appMenuModel.GetItem(favorite.ApplicationKey, favorite.Id));
        }
    }
}
