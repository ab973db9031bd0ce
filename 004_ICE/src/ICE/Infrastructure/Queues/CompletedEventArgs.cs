/*
 * Event data naming the queue and the entry that was completed.
 */
using System;

namespace ICE.Infrastructure.Queues
{
    public class CompletedEventArgs<T> : EventArgs
        where T : class
    {
        public IQueue<T> Queue { get; set; }
        public IQueueEntry<T> Entry { get; set; }
    }
}
