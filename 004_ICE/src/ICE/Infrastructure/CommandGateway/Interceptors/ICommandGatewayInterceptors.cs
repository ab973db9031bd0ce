/*
 * Declares the same PreSend signature as ICommandGatewayInterceptor, as a separate contract under
 * a plural name with no ordering member.
 */
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.CommandGateway.ServiceChannels;
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.CommandGateway.Interceptors
{
    public interface ICommandGatewayInterceptors
    {
        Task PreSend(
            IContainerScope scope,
            IServiceChannel channel,
            ICommandDto command);
    }
}
