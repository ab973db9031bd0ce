/*
 * Contract for launching a single menu Item.
 */
using Ice.Core.DataModel;

namespace Ice.Core.Interfaces
{
    public interface IItemLauncher
    {
        void LaunchItem(Item item);
    }
}
