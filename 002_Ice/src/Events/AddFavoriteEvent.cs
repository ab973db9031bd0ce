/*
 * Event message carrying a Favorite that was built from a selected menu item.
 */
using Ice.Core.DataModel;
namespace Ice.Events
{
    public class AddFavoriteEvent
    {
        public Favorite DataModel { get; set; }
    }
}
