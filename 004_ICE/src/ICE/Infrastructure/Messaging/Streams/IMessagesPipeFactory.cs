/*
 * Creates an IMessagesPipe from a pipe configuration.
 */
namespace ICE.Infrastructure.Messaging.Streams
{
    public interface IMessagesPipeFactory
    {
        IMessagesPipe CreatePipe(IMessagePipeConfiguration configuration);
    }
}
