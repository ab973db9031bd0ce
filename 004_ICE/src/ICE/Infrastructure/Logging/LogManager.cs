/*
 * Holds the process-wide logger factory and hands out loggers from it. With no factory set, Get
 * returns a muted logger and prints a console warning once. Swapping factories notifies the old
 * factory, configures the new one, installs its enricher, and keeps the replaced factory until
 * Reset disposes it.
 */
using System;
using System.Collections.Generic;

namespace ICE.Infrastructure.Logging
{
    public class LogManager:MarshalByRefObject
    {

        private static bool _warningLoggedNotConfiguredLoggerFactory;
        private static readonly IList<ILoggerFactory> Factories = new List<ILoggerFactory>();

        private static ILoggerFactory LoggerFactory { get; set; }


        public static void SetLoggerFactory(ILoggerFactory loggerFactory)
        {
            var oldLoggerFactory = LoggerFactory;
            // The old factory is told before the new one is configured and again after. It is then
            // kept, so Reset disposes it later instead of now.
            if(LoggerFactory != null) LoggerFactory.BeforeChangeFactory(loggerFactory);
            LoggerFactory = loggerFactory;
            LoggerFactory.Configure();

            LogEnricher.SetEnricher(loggerFactory.GetEnricher());

            if (oldLoggerFactory != null)
            {
                oldLoggerFactory.AfterChangeFactory(loggerFactory);
                Factories.Add(oldLoggerFactory);
            }
        }


        public static ILogger Get(string name)
        {
            if (LoggerFactory == null)
            {
                // The flag ensures the warning is printed once per process, however many loggers
                // are requested.
                if (!_warningLoggedNotConfiguredLoggerFactory)
                {
                    Console.WriteLine("[WARNING]: The logger factory is not configured. All loggers will be muted!");
                    _warningLoggedNotConfiguredLoggerFactory = true;
                }

                return NullObjectLogger.Instance;
            }
            return LoggerFactory.GetLogger(name);
        }

        /// <summary>
        /// Disposes every replaced factory and then the current one, so Get returns the muted
        /// logger again. The warning flag stays set, so no second warning appears.
        /// </summary>
        public static void Reset()
        {
            if (Factories.Count > 0)
            {
                foreach (var loggerFactory in Factories)
                {
                    loggerFactory?.Dispose();
                }
                Factories.Clear();
            }
            
            LoggerFactory?.Dispose();
            LoggerFactory = null;
        }
    }
}
