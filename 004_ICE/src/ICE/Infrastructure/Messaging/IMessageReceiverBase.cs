/*
 * Receives one message through its message context, asynchronously.
 */
using System.Threading.Tasks;
using ICE.Infrastructure.Queues;

namespace ICE.Infrastructure.Messaging
{
    public interface IMessageReceiverBase
    {
        Task Receive(IMessageContext messageContext);
    }
}
