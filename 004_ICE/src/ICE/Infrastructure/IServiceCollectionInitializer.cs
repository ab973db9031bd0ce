/*
 * Declares startup hooks. One registers services into the service collection. A second runs
 * afterwards with the collection context, and ConfigureContainer takes an untyped context object.
 */
using Microsoft.Extensions.DependencyInjection;

namespace ICE.Infrastructure
{
    public interface IServiceCollectionInitializer
    {
        void InitializeServiceCollection(IServiceCollection services);
    }

    public interface IServiceCollectionInitialized
    {
        void AfterInitializeServiceCollection(IServiceCollectionContext context);
        void ConfigureContainer(object context);
    }
}
