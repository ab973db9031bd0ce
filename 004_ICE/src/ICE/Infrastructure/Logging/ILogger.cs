/*
 * Leveled logger contract from Trace to Fatal, where each level has a message-with-arguments form
 * and an exception-first form. IsEnabled reports whether a level is on. ForContent and ForObject
 * return a logger tied to a keyed value.
 */
using System;


#nullable disable

namespace ICE.Infrastructure.Logging
{
    public interface ILogger
    {
        bool IsEnabled(LogLevel logLevel);
        /// <summary>
        /// Returns a logger rather than void, so calls can be chained into a level method.
        /// </summary>
        ILogger ForContent(string key, object value);
        ILogger ForObject(string key, object value);

        void Trace(string message, params object[] args);

        void Trace(Exception exception, string message, params object[] args);

        /// <summary>
        /// The obsolete Exception-suffixed members take the message first and the exception second,
        /// while the current overloads put the exception first and accept format arguments.
        /// </summary>
        [Obsolete]
        void TraceException(string message, Exception exception);

        void Debug(string message, params object[] args);
        void Debug(Exception exception, string message, params object[] args);

        [Obsolete]
        void DebugException(string message, Exception exception);

        void Info(string message, params object[] args);

        void Info(Exception exception, string message, params object[] args);

        [Obsolete]
        void InfoException(string message, Exception exception);

        void Warn(string message, params object[] args);

        void Warn(Exception exception, string message, params object[] args);

        [Obsolete]
        void WarnException(string message, Exception exception);

        void Error(string message, params object[] args);

        void Error(Exception exception, string message, params object[] args);

        [Obsolete]
        void ErrorException(string message, Exception exception);

        void Fatal(string message, params object[] args);

        void Fatal(Exception exception, string message, params object[] args);

        [Obsolete]
        void FatalException(string message, Exception exception);
    }
}
