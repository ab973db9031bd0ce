/*
 * Receives a single message through its message context.
 */
using System.Threading.Tasks;
using ICE.Infrastructure.Queues;

namespace ICE.Infrastructure.Messaging.Streams
{
    public interface IMessagesStream
    {
        Task Receive(IMessageContext messageContext);
    }
}
