/*
 * Tracer used while no tracer provider is configured. It reports itself disabled with an empty
 * name and version, and it supplies the do-nothing propagator and attributes factory. Every span
 * method returns null.
 */
using System;
using System.Collections.Generic;

namespace ICE.Infrastructure.Tracing.NullObject
{
    internal class NullObjectTracer : ITracer
    {
        public static NullObjectTracer Instance { get; } = new NullObjectTracer();

        public string Name => string.Empty;


        public string Version => string.Empty;


        /// <summary>
        /// Code that checks Enabled first can skip building span names and attributes, since they
        /// would be thrown away.
        /// </summary>
        public bool Enabled => false;


        public IContextPropagator ContextPropagator => NullObjectContextPropagator.Instance;


        public ISpanAttributesFactory SpanAttributesFactory => NullObjectSpanAttributesFactory.Instance;


        /// <summary>
        /// There is never a current span, and every create or start method below returns null, so
        /// spans from this tracer need a null check before use.
        /// </summary>
        public ISpan CurrentSpan => null;


        public ISpan CreateRootSpan(string name, SpanKind kind = SpanKind.Internal,
            ISpanAttributes initialAttributes = null, IEnumerable<ISpanLink> links = null)
        {
            return null;
        }


        public ISpan StartRootSpan(string name, SpanKind kind = SpanKind.Internal,
            ISpanAttributes initialAttributes = null, IEnumerable<ISpanLink> links = null, DateTimeOffset startTime = default)
        {
            return null;
        }


        public ISpan CreateSpan(string name, SpanKind kind = SpanKind.Internal, ISpan parentSpan = null,
            ISpanAttributes initialAttributes = null, IEnumerable<ISpanLink> links = null)
        {
            return null;
        }


        public ISpan StartSpan(string name, SpanKind kind = SpanKind.Internal, ISpan parentSpan = null,
            ISpanAttributes initialAttributes = null, IEnumerable<ISpanLink> links = null, DateTimeOffset startTime = default)
        {
            return null;
        }


        /// <summary>
        /// Nothing to release, so the shared Instance stays usable after Dispose is called.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
