/*
 * Logger handed out by LogManager while no logger factory is configured. IsEnabled is false for
 * every level, and ForContent and ForObject return this same instance. Every Trace, Debug, Info,
 * Warn, Error and Fatal overload drops its message, arguments and exception.
 */
using System;

namespace ICE.Infrastructure.Logging
{
    internal class NullObjectLogger : ILogger
    {
        public static NullObjectLogger Instance { get; }

        /// <summary>
        /// Creates the single shared instance once, before any member of the class is first used.
        /// </summary>
        static NullObjectLogger()
        {
            Instance = new NullObjectLogger();
        }


        /// <summary>
        /// Reports false for every level, so callers that check it skip costly message formatting.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel)
        {
            return false;
        }


        /// <summary>
        /// Returns itself, so the context key and value are discarded and later calls stay muted.
        /// </summary>
        public ILogger ForContent(string key, object value)
        {
            return this;
        }


        public ILogger ForObject(string key, object value)
        {
            return this;
        }


        /// <summary>
        /// Every logging method below has an empty body, so exceptions passed in are neither logged
        /// nor rethrown.
        /// </summary>
        public void Trace(string message, params object[] args)
        {
        }


        public void Trace(Exception exception, string message, params object[] args)
        {
        }


        public void TraceException(string message, Exception exception)
        {
        }


        public void Debug(string message, params object[] args)
        {
        }


        public void Debug(Exception exception, string message, params object[] args)
        {
        }


        public void DebugException(string message, Exception exception)
        {
        }


        public void Info(string message, params object[] args)
        {
        }


        public void Info(Exception exception, string message, params object[] args)
        {
        }


        public void InfoException(string message, Exception exception)
        {
        }


        public void Warn(string message, params object[] args)
        {
        }


        public void Warn(Exception exception, string message, params object[] args)
        {
        }


        public void WarnException(string message, Exception exception)
        {
        }


        public void Error(string message, params object[] args)
        {
        }


        public void Error(Exception exception, string message, params object[] args)
        {
        }


        public void ErrorException(string message, Exception exception)
        {
        }


        public void Fatal(string message, params object[] args)
        {
        }


        public void Fatal(Exception exception, string message, params object[] args)
        {
        }


        public void FatalException(string message, Exception exception)
        {
        }
    }
}
