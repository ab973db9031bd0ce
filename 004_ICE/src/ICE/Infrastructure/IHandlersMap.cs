/*
 * Works like IHandlerMap, except that each DTO type maps to a read-only collection of handler
 * types, so Get can return several.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using ICE.Infrastructure.Events;
using System;
using ICE.Infrastructure.Utilities.Mapper;

namespace ICE.Infrastructure
{
    public interface IHandlersMap<TDto> : IHandlerRegister
    {
        IReadOnlyDictionary<Type, IReadOnlyCollection<Type>> Index { get; }
        IReadOnlyCollection<Type> Get(TDto target);
    }
}
