/*
 * Exposes the dependency injection service collection.
 */
using Microsoft.Extensions.DependencyInjection;

namespace ICE.Infrastructure
{
    public interface IServiceCollectionContext
    {
        IServiceCollection Services { get; }
    }
}
