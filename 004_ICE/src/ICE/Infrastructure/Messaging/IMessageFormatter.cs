/*
 * Named formatter with a content type. It serializes transport messages to and from byte arrays,
 * and context event bodies to and from byte spans; reading a context event body needs the target
 * Type.
 */
using ICE.Infrastructure.Commands;
using System;
using ICE.Infrastructure.Events;
using ICE.Infrastructure.Extensions;

namespace ICE.Infrastructure.Messaging
{
        public interface IMessageFormatter
        {
            string Name { get; }            
            string ContentType { get; }
            byte[] SerializeTransportMessage(IMessage message);
            IMessage DeserializeTransportMessage(byte[] body);
            ReadOnlySpan<byte> SerializeContextEventMessage(object body);
            object DeserializeContextEventMessage(ReadOnlySpan<byte> body, Type type);
        }
}
