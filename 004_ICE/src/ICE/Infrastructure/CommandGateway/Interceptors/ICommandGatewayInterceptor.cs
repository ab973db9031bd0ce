/*
 * Declares a single asynchronous PreSend hook that receives the container scope, the service
 * channel and the command being sent.
 */
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.CommandGateway.ServiceChannels;
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.CommandGateway.Interceptors
{
    public interface ICommandGatewayInterceptor
    {
        Task PreSend(
            IContainerScope scope,
            IServiceChannel channel,
            ICommandDto command);
    }
}
