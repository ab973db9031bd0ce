/*
 * Static entry point for tracers. Get asks the provider set by SetDefaultProvider, or falls back
 * to the do-nothing provider while none is set or after null is passed.
 */
using System;
using ICE.Infrastructure.Tracing.NullObject;

namespace ICE.Infrastructure.Tracing
{
    public static class TraceManager
    {
        static ITracerProvider _defaultProvider;


        internal static ITracerProvider Default =>
            _defaultProvider ?? NullObjectTracerProvider.Instance;


        public static void SetDefaultProvider(ITracerProvider provider)
        {
            _defaultProvider = provider;
        }


        public static ITracer Get<T>() => Default.Get<T>();


        public static ITracer Get(Type type) => Default.Get(type);
    }
}
