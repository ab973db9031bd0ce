/*
 * Builds from a stream configuration and returns nothing.
 */
namespace ICE.Infrastructure.Messaging.Streams
{
    public interface IMessagesStreamFactory
    {
        void Build(IMessagesStreamConfiguration configuration);
    }
}
