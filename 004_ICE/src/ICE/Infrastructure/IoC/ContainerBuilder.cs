/*
 * Container-building contracts. The builder populates from a service collection, accepts
 * registration modules and builds the container. A registration hook receives an
 * IRegistrationBuilder, and a callback runs after a command handler type is registered.
 */
using ICE.Infrastructure.Commands;
using Microsoft.Extensions.DependencyInjection;

namespace ICE.Infrastructure.IoC
{
    public interface IContainerBuilderRegistration
    {
        void Configure(IRegistrationBuilder builder);
    }

    public interface IContainerBuilder
    {
        void Populate(IServiceCollection services);
        IContainer Build();
        void RegisterBuilderModule(IContainerRegistration module);
    }

    public interface IRegisterCommandInterceptor
    {
        void AfterRegisterCommand<TCommandHandler>() where TCommandHandler : ICommandHandlerBase;
    }
}
