/*
 * Disposable source of string context values by key, tagged with an ActionSource and raising
 * Disposed.
 */
using System;

namespace ICE.Infrastructure
{
    public interface IContextValuesProvider : IDisposable
    {
        ActionSource ActionSource { get; }
        string GetValue(string key);

        event EventHandler Disposed;
    }
}
