/*
 * Returns the channel descriptor for a command, taking the command id as well.
 */
using ICE.Infrastructure.Commands;

namespace ICE.Infrastructure.CommandGateway.ChannelResolvers
{
    public interface IChannelResolver
    {
        ChannelDescriptor ResolveChannel(string commandId, ICommandDto command);
    }
}
