/*
 * Upgrade step that combines the descriptor contract with an asynchronous UpgradeAsync.
 */
using System.Threading.Tasks;

namespace ICE.Infrastructure.Migrations
{
    public interface IUpgradeModule : IUpgradeModuleDescriptor
    {
        Task UpgradeAsync();
    }
}
