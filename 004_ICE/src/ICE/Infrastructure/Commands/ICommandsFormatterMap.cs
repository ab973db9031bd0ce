/*
 * Keeps two indexes keyed by DTO type, one of formatter instances and one of sign format strings.
 * There is a Register overload for each index.
 */
using System;
using System.Collections.Generic;

namespace ICE.Infrastructure.Commands
{
    public interface ICommandsFormatterMap
    {
        Dictionary<Type, string> IndexSign { get; }
        Dictionary<Type, ICommandFormatter> Index { get; }
        void Register(Type dtoType, ICommandFormatter formatter);
        void Register(Type dtoType, string signFormat);
    }
}
