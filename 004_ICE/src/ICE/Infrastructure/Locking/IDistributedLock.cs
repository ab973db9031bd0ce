/*
 * Distributed locking contracts. A factory returns a lock or a semaphore for a key and an optional
 * group. Both are asynchronously disposable and offer try-acquire, an acquired check and release.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Locking
{
    public interface IDistributedLockFactory
    {
        Task<IDistributedLock> GetLock(string key, string group = null);
        Task<IDistributedSemaphore> GetSemaphore(string key, string group = null);
    }


    public interface IDistributedLock : IAsyncDisposable
    {
        /// <summary>
        /// The wait defaults to null and the token to none; the boolean result reports whether the
        /// lock was acquired.
        /// </summary>
        Task<bool> TryAcquire(TimeSpan? wait = null, CancellationToken token = default);
        Task<bool> IsAcquired();
        Task Release();
    }

    public interface IDistributedSemaphore : IAsyncDisposable
    {
        /// <summary>
        /// maxCount defaults to one, which lets a single holder in, as with a lock.
        /// </summary>
        Task<bool> TryAcquire(TimeSpan? wait = null, int maxCount = 1, CancellationToken token = default);
        Task<bool> IsAcquired();
        Task Release();
    }
}
