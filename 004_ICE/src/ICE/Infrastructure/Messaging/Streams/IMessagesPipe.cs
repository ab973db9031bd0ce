/*
 * Declares a disposable pipe with a key, initialized with its configuration and a replica count,
 * and started asynchronously.
 */
using System;
using System.Threading.Tasks;
using ICE.Infrastructure.Cloud;

namespace ICE.Infrastructure.Messaging.Streams
{
    public interface IMessagesPipe : IDisposable
    {
        string Key { get; }
        void Initialize(IMessagePipeConfiguration config, int replicaCount);
        Task Start();
    }
}
