/*
 * Maps channel descriptor types to IServiceChannel implementations. Registration is by generic
 * type, and lookup returns the implementation Type for a descriptor.
 */
using System;

namespace ICE.Infrastructure.CommandGateway.ServiceChannels
{
    public interface IServiceChannelMap
    {
        void RegisterServiceChannel<TServiceChannel>(ChannelDescriptorType type)
            where TServiceChannel : IServiceChannel;

        Type GetServiceChannelType(ChannelDescriptor channelDescriptor);
    }
}
