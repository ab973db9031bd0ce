/*
 * Declares the same five lifecycle members as IInitializeModule, as a separate contract.
 */
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Modules
{
    public interface IModule
    {
        void PreBuild(IContainerBuilder builder);
        void PostBuild(IContainerBuilder builder);
        void Init(IContainer container);
        void Start(IContainer container);
        void Stop(IContainer container);
    }
}
