/*
 * Provider that gives the same do-nothing tracer for every requested type; TraceManager uses it
 * until a provider is set.
 */
using System;

namespace ICE.Infrastructure.Tracing.NullObject
{
    internal class NullObjectTracerProvider : ITracerProvider
    {
        public static NullObjectTracerProvider Instance { get; } = new NullObjectTracerProvider();
        public ITracer Get<T>() => NullObjectTracer.Instance;


        public ITracer Get(Type type) => NullObjectTracer.Instance;
    }
}
