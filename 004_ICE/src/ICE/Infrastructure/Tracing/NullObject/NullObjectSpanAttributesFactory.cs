/*
 * Factory whose GetEmpty always hands out the shared discarding attributes instance instead of a
 * new object.
 */
namespace ICE.Infrastructure.Tracing.NullObject
{
    internal class NullObjectSpanAttributesFactory : ISpanAttributesFactory
    {
        public static NullObjectSpanAttributesFactory Instance { get; } = new NullObjectSpanAttributesFactory();

        public ISpanAttributes GetEmpty()
        {
            return NullObjectSpanAttributes.Instance;
        }
    }
}
