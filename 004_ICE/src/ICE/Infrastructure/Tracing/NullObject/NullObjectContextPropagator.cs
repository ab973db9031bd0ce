/*
 * Context propagator that does nothing. Inject leaves the carrier untouched and Extract always
 * returns null, so no span context is ever read from a carrier.
 */
using System;
using System.Collections.Generic;

namespace ICE.Infrastructure.Tracing.NullObject
{
    internal class NullObjectContextPropagator : IContextPropagator
    {
        public static NullObjectContextPropagator Instance { get; } = new NullObjectContextPropagator();

        public void Inject<T>(ISpanContext context, T carrier, Action<T, string, string> setter)
        {

        }


        public ISpanContext Extract<T>(T carrier, Func<T, string, IEnumerable<string>> getter)
        {
            return null;
        }
    }
}
