/*
 * Returns a routing key string for a command DTO or for an event, with one overload each.
 */
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.Configuration;
using ICE.Infrastructure.Events;
using ICE.Infrastructure.Utilities.Extensions;

namespace ICE.Infrastructure.Messaging
{
    public interface IMessageRoutingMapper
    {
        string GetMessageRoutingKey(ICommandDto msg);
        string GetMessageRoutingKey(IEvent evnt);
    }
}
