/*
 * Declares interceptors around command handling, each with an integer Order and three hooks.
 * PreHandle runs before, and Handle wraps the rest of the chain through next and returns its
 * result. PostHandle receives that result and returns an object of its own. The map returns the
 * interceptors as an ordered read-only list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.IoC;

namespace ICE.Core.Commands.Interceptors
{

    public interface ICommandHandlerInterceptor
    {
        public int Order { get; }
        Task PreHandle(IContainerScope scope, ICommandDto command);
        Task<object> Handle(IContainerScope scope, ICommandDto command, Func<Task<object>> next);
        Task<object> PostHandle(IContainerScope scope, ICommandDto command, object result);
    }




    public interface ICommandHandlerInterceptorsMap
    {
        IReadOnlyList<ICommandHandlerInterceptor> GetOrdered();
    }
}
