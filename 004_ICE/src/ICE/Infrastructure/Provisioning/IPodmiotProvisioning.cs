/*
 * Runs provisioning for one podmiotId, and offers a separate argument-free asynchronous check.
 */
using System.Threading.Tasks;

namespace ICE.Infrastructure.Provisioning
{
    public interface IPodmiotProvisioning
    {
        Task InvokeAsync(string podmiotId);
        Task CheckAsync();
    }
}
