/*
 * Declares a disposable asynchronous key-value cache. It has a typed Get, a Remove, a Set with or
 * without an expiry, and FlushAll.
 */
using System;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Cache
{
    public interface ICacheService : IDisposable
    {
        Task<T> Get<T>(string key);
        Task<bool> Remove(string key);
        Task<bool> Set<T>(string key, T value);
        Task<bool> Set<T>(string key, T value, TimeSpan expiresIn);
        Task FlushAll();
    }
}
