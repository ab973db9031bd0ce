/*
 * Maps DTO types to exactly one handler type each. IHandlerRegister adds a pair, Index exposes the
 * read-only mapping, and Get returns the handler type for a DTO instance.
 */
using System;
using System.Collections.Generic;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.Utilities.Extensions;
using Microsoft.Extensions.DependencyInjection;

namespace ICE.Infrastructure
{
    public interface IHandlerRegister
    {
        void Register(Type dtoType, Type handlerType);
    }

    public interface IHandlerMap<TDto> : IHandlerRegister
    {
        IReadOnlyDictionary<Type, Type> Index { get; }
        Type Get(TDto target);
    }
}
