/*
 * Provisioning step with an integer Id and a Name, and with invoke and commit operations per
 * podmiotId.
 */
using System.Threading.Tasks;

namespace ICE.Infrastructure.Provisioning
{
    public interface IPodmiotProvisioningHandler
    {
        int Id { get; }
        string Name { get; }
        Task InvokeAsync(string podmiotId);
        Task CommitAsync(string podmiotId);
    }
}
