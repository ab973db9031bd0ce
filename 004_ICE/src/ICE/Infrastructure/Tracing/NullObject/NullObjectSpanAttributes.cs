/*
 * Span attributes object that discards every value. Each SetAttribute overload ignores its key and
 * value and returns the same shared instance, so fluent chains keep working.
 */
namespace ICE.Infrastructure.Tracing.NullObject
{
    internal class NullObjectSpanAttributes : ISpanAttributes
    {
        /// <summary>
        /// The object holds no state, so one shared instance serves every caller.
        /// </summary>
        public static NullObjectSpanAttributes Instance { get; } = new NullObjectSpanAttributes();

        public ISpanAttributes SetAttribute(string key, string value)
        {
            return this;
        }


        public ISpanAttributes SetAttribute(string key, bool value)
        {
            return this;
        }


        public ISpanAttributes SetAttribute(string key, int value)
        {
            return this;
        }


        public ISpanAttributes SetAttribute(string key, long value)
        {
            return this;
        }


        public ISpanAttributes SetAttribute(string key, double value)
        {
            return this;
        }


        public ISpanAttributes SetAttribute(string key, string[] values)
        {
            return this;
        }


        public ISpanAttributes SetAttribute(string key, int[] values)
        {
            return this;
        }


        public ISpanAttributes SetAttribute(string key, long[] values)
        {
            return this;
        }


        public ISpanAttributes SetAttribute(string key, double[] values)
        {
            return this;
        }


        /// <summary>
        /// Always null, even for a key that was just set, because nothing is stored.
        /// </summary>
        public object GetAttribute(string key)
        {
            return null;
        }
    }
}
