/*
 * Queue contracts. A queue is disposable and has an id, statistics and deletion. A factory returns
 * publisher clients by configuration key. Behaviours and consumers attach to a typed queue, and
 * typed entries can be completed or abandoned. Publisher and subscriber clients are each
 * initialized from a client configuration.
 */
using ICE.Infrastructure.Cloud.Azure;
using ICE.Infrastructure.Logging;
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Primitives;

namespace ICE.Infrastructure.Queues
{
    public interface IQueue : IDisposable
    {
        Task<QueueStats> GetQueueStatsAsync();
        Task DeleteQueueAsync();
        string QueueId { get; }
    }

    public interface IQueueClientFactory
    {        
        Task<IQueuePublisherClient> GetPublisherClient(string clientConfigurationKey);
    }

    public interface IQueueBehavior<T>
        where T : class
    {
        void Attach(IQueue<T> queue);
    }

    public interface IQueueEntry<T>
        where T : class
    {
        string Id { get; }
        /// <summary>
        /// Entries expose both synchronous Mark methods with state flags and asynchronous complete,
        /// abandon and lock-renewal calls.
        /// </summary>
        bool IsCompleted { get; }
        bool IsAbandoned { get; }

        void MarkAbandoned();
        void MarkCompleted();

        T Value { get; }

        Task RenewLockAsync();
        Task AbandonAsync();
        Task CompleteAsync();
    }

    public interface IQueueConsumer<T>
        where T : class
        {
            Task AttachToQueue(IQueue<T> queue);
        }

    public interface IQueuePublisherClient
    {
        Task Initialize(IQueueClientConfiguration configuration);
        /// <summary>
        /// Takes an already serialized byte body plus a route and string properties, so any
        /// formatting happens before this call.
        /// </summary>
        Task Send(string route, byte[] body, System.Collections.Generic.IReadOnlyDictionary<string, string> properites);
    }   
    public interface IQueueSubscriberClient: IDisposable
    {
        Task Initialize(IQueueClientConfiguration configuration);
        /// <summary>
        /// Subscribe takes a callback that receives a message context and returns a Task.
        /// </summary>
        Task Subscribe(System.Func<IQueueMessageContext, Task> action);
    }
}
