/*
 * Event data naming the queue and the entry that was abandoned.
 */
using System;

namespace ICE.Infrastructure.Queues
{
    public class AbandonedEventArgs<T>: EventArgs
        where T : class
    {
        public IQueue<T> Queue { get; set; }
        public IQueueEntry<T> Entry { get; set; }
    }
}
