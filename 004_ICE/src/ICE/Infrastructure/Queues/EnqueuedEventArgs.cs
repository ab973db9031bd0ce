/*
 * Event data naming the queue and the entry just enqueued.
 */
using System;

namespace ICE.Infrastructure.Queues
{
    public class EnqueuedEventArgs<T> : EventArgs
        where T : class
    {
        public IQueue<T> Queue { get; set; }
        public IQueueEntry<T> Entry { get; set; }
    }
}
