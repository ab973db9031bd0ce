/*
 * Returns an IMessageFormatter by CLR type, by message instance, or by content type string.
 */
namespace ICE.Infrastructure.Messaging
{
    public interface IMessageFormatterFactory
    {
        IMessageFormatter GetFormatter(System.Type type);
        IMessageFormatter GetFormatter(IMessage message);
        IMessageFormatter GetFormatter(string contentType);
    }
}
