/*
 * Declares ordered interceptors around event handling: pre and post hooks, plus an around hook
 * that continues the chain through next. Unlike the command interceptors, none of them returns a
 * result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Events.Interceptors
{

    public interface IEventHandlerInterceptor
    {
        public int Order { get; }
        Task PreHandle(IContainerScope scope, IEvent @event);
        Task Handle(IContainerScope scope, IEvent @event, Func<Task> next);
        Task PostHandle(IContainerScope scope, IEvent @event);
    }
    


    public interface IEventHandlerInterceptorsMap
    {
        IReadOnlyList<IEventHandlerInterceptor> GetOrdered();
    }
}
