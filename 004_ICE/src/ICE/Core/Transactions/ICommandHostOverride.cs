/*
 * Exposes a single read-only Host string as the whole contract.
 */
using ICE.Infrastructure.Transactions;
using ICE.Infrastructure.Utilities.Mapper;

namespace ICE.Core.Transactions
{
    public interface ICommandHostOverride 
    {
        string Host { get; }
    }
}
