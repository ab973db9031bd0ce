/*
 * Returns the service channel that matches a given channel descriptor.
 */
namespace ICE.Infrastructure.CommandGateway.ServiceChannels
{
    public interface IServiceChannelManager
    {
        IServiceChannel GetServiceChannel(ChannelDescriptor channelDescriptor);
    }
}
