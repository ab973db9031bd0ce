using Ice.Core.DataModel;

namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Represents the underlying service that launches favorites.
    /// </summary>
    public interface IFavoriteLauncher
    {
        void LaunchFavorite(Favorite favorite);        
    }
}
