/*
 * Pushes log context properties through the enricher that LogManager installs with each new logger
 * factory. Until one is installed, it returns a do-nothing disposable so using blocks still work.
 */
using System;

namespace ICE.Infrastructure.Logging
{
    public static class LogEnricher
    {
        private static ILoggerEnricher _enricher;
        public static IDisposable PushProperty(string name, object value, bool destructureObjects = false)
        {
            if (_enricher == null)
                return new DefaultEnricher();
            return _enricher.PushProperty(name, value, destructureObjects);

        }

        internal static void SetEnricher(ILoggerEnricher enricher)
        {
            _enricher = enricher;
        }

        private class DefaultEnricher: IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
