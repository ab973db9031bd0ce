/*
 * Returns an IDisposable for a named property pushed with optional object destructuring.
 */
using System;

namespace ICE.Infrastructure.Logging
{
    public interface ILoggerEnricher
    {
        IDisposable PushProperty(string name, object value, bool destructureObjects);
    }
}
