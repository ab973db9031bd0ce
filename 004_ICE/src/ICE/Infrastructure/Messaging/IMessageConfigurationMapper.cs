/*
 * Extends IConfigurationStartupValidation. It maps a message to its publisher client key, and a
 * message or a CLR type to a formatter type string.
 */
using System;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.Configuration;
using ICE.Infrastructure.Events;
using Microsoft.Extensions.DependencyInjection;

namespace ICE.Infrastructure.Messaging
{
    public interface IMessageConfigurationMapper: IConfigurationStartupValidation
    {
        string GetMessagePublisherClientKey(IMessage msg);
        string GetFormatterType(IMessage message);
        string GetFormatterType(Type type);
    }
}
