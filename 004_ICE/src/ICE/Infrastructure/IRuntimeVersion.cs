/*
 * Asynchronously returns the system version as a string.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace ICE.Infrastructure
{
    public interface IRuntimeVersion
    {
        Task<string> GetSystemVersion();
    }
}
