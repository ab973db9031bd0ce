/*
 * Declares a disposable command transport tagged with its channel descriptor type. Send returns no
 * reply, while SendAndReceive returns a response of the requested type.
 */
using ICE.Infrastructure.Commands;
using System;
using System.Threading.Tasks;

namespace ICE.Infrastructure.CommandGateway.ServiceChannels
{
    public interface IServiceChannel : IDisposable
    {
        ChannelDescriptorType Type { get; }
        Task Send(ICommandDto command);
        Task<TResponse> SendAndReceive<TResponse>(ICommandDto command);
    }
}
