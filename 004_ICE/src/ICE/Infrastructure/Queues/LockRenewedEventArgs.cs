/*
 * Event data naming the queue and the entry whose lock was renewed.
 */
using System;

namespace ICE.Infrastructure.Queues
{
    public class LockRenewedEventArgs<T>:EventArgs where T:class
    {
        public IQueue<T> Queue { get; set; }
        public IQueueEntry<T> Entry { get; set; }
    }
}
