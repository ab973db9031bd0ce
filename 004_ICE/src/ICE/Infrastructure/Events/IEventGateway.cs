/*
 * Sends events, either one at a time or as a sequence, each call returning an awaitable Task.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using ICE.Infrastructure.Utilities.Extensions;

namespace ICE.Infrastructure.Events
{
    public interface IEventGateway
    {
        Task Send(IEvent evnt);
        Task Send(IEnumerable<IEvent> evnts);
    }
}
