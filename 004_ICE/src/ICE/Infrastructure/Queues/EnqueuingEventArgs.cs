/*
 * Cancellable event data with the queue and the raw payload about to be enqueued.
 */
using System.ComponentModel;

namespace ICE.Infrastructure.Queues
{
    public class EnqueuingEventArgs<T>: CancelEventArgs
        where T : class
    {
        public IQueue<T> Queue { get; set; }
        public T Data { get; set; }
    }
}
