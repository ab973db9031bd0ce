/*
 * Base class for gateway interceptors whose PreSend does nothing, so a subclass overrides it only
 * when it needs to act before sending.
 */
using System.Threading.Tasks;
using ICE.Infrastructure.CommandGateway.ServiceChannels;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.CommandGateway.Interceptors
{
    public abstract class CommandGatewayInterceptorAbstract : ICommandGatewayInterceptor
    {
        public virtual Task PreSend(
            IContainerScope scope,
            IServiceChannel channel,
            ICommandDto command)
        {
            // Returning the cached completed task lets callers await this hook with no extra work.
            return Task.CompletedTask;
        }
    }
}
