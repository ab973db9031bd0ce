/*
 * Stand-in for the LoggingExtensions.Logging library, which no package registry serves: only the
 * members Central Pro calls. Each logger writes its formatted messages, with their level and the
 * logger's name, to System.Diagnostics.Trace.
 */
using System.Diagnostics;

namespace LoggingExtensions.Logging
{
    public interface ILog
    {
        void Debug(string format, params object[] args);
        void Info(string format, params object[] args);
    }

    public static class Log
    {
        public static ILog GetLoggerFor(string name)
        {
            return new TraceLog(name);
        }

        private class TraceLog : ILog
        {
            private readonly string _name;

            public TraceLog(string name)
            {
                _name = name;
            }

            public void Debug(string format, params object[] args)
            {
                Write("DEBUG", format, args);
            }

            public void Info(string format, params object[] args)
            {
                Write("INFO", format, args);
            }

            private void Write(string level, string format, object[] args)
            {
                var message = args == null || args.Length == 0 ? format : string.Format(format, args);
                Trace.WriteLine($"[{level}] {_name}: {message}");
            }
        }
    }
}
