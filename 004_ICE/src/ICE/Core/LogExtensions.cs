/*
 * Caches one logger per name in a concurrent dictionary, so repeated Log calls for the same name
 * reuse the logger. The generic overload keys by the full name of the type parameter.
 */
using System.Collections.Concurrent;
using LoggingExtensions.Logging;

namespace Ice.Core
{
    public static class LogExtensions
    {
        static readonly ConcurrentDictionary<string, ILog> _dictionary;
      
        static LogExtensions()
        {
            _dictionary = new ConcurrentDictionary<string, ILog>();
        }

        public static ILog Log<T>(this T type)
        {
            // typeof(T) is the compile-time type, so an object held in a base-typed variable logs
            // under the base type's name.
            return Log(typeof (T).FullName);
        }

        public static ILog Log(this string objectName)
        {
            // GetOrAdd may run the factory more than once under contention, but only one logger is
            // stored per name.
            return _dictionary.GetOrAdd(objectName, LoggingExtensions.Logging.Log.GetLoggerFor);
        }
    }
}
