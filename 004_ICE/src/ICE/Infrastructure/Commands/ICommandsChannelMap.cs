/*
 * Maps DTO types to channel descriptor types; Index exposes the mapping as a Dictionary, and
 * Register adds an entry.
 */
using ICE.Infrastructure.CommandGateway;
using System;
using System.Collections.Generic;

namespace ICE.Infrastructure.Commands
{
    public interface ICommandsChannelMap
    {
        Dictionary<Type, ChannelDescriptorType> Index { get; }
        void Register(Type dtoType, ChannelDescriptorType channelType);
    }
}
