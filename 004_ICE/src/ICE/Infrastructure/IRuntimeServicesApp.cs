/*
 * Reports whether a named service is loaded, and returns that service's HTTP command prefix.
 */
using Microsoft.Extensions.DependencyInjection;

namespace ICE.Infrastructure
{
    public interface IRuntimeServicesApp
    {
        bool IsServiceLoaded(string serviceName);
        string GetHttpCommandPrefixServiceLoaded(string serviceName);
    }
}
