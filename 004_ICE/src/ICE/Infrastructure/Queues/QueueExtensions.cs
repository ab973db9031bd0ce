/*
 * Adds a StartWorkingAsync overload for handlers that take no cancellation token. It wraps the
 * handler in a lambda that drops the per-call token, while the outer token still goes to the
 * queue.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Queues
{
    public static class QueueExtensions
    {
        public static Task StartWorkingAsync<T>(this IQueue<T> queue, Func<IQueueEntry<T>, Task> handler, bool autoComplete = false, CancellationToken cancellationToken = default(CancellationToken)) where T : class
        {
            return queue.StartWorkingAsync((entry, token) => handler(entry), autoComplete, cancellationToken);
        }
    }
}
