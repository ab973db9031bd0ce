/*
 * Event data naming the queue and the entry just dequeued.
 */
using System;

namespace ICE.Infrastructure.Queues
{
    public class DequeuedEventArgs<T> : EventArgs
        where T : class
    {
        public IQueue<T> Queue { get; set; }
        public IQueueEntry<T> Entry { get; set; }
    }
}
