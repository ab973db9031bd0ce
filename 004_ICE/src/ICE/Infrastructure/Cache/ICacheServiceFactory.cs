/*
 * Creates cache services by name and CacheType; the factory itself is disposable.
 */
using System;

namespace ICE.Infrastructure.Cache
{
    public interface ICacheServiceFactory: IDisposable
    {
        ICacheService Create(string name, CacheType type);
    }
}
