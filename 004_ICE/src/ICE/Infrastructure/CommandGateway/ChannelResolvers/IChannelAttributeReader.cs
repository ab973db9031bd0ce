/*
 * Try-pattern lookup: returns false when no channel descriptor of the requested descriptor type is
 * read for the command.
 */
using ICE.Infrastructure.Commands;

namespace ICE.Infrastructure.CommandGateway.ChannelResolvers
{
    public interface IChannelAttributeReader
    {
        bool TryGet(ChannelDescriptorType channelDescriptorType, ICommandDto command, out ChannelDescriptor channelDescriptor);
    }
}
