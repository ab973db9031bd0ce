/*
 * Disposable logger factory that configures itself and hands out named loggers and an enricher. It
 * also has hooks taking the next factory, before and after a change of factory.
 */
using System;

namespace ICE.Infrastructure.Logging
{
    public interface ILoggerFactory : IDisposable
    {
        void BeforeChangeFactory(ILoggerFactory nextFactory);
        void AfterChangeFactory(ILoggerFactory nextFactory);
        void Configure();
        ILogger GetLogger(string name);
        ILoggerEnricher GetEnricher();
    }
}
