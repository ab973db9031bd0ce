/*
 * Declares ordered interceptors for receiving events: PreReceive, an around Receive that continues
 * through next, and PostReceive. The map lists them through GetOrdered, and none of the hooks
 * returns a value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Events.Interceptors
{

    public interface IEventReceiverInterceptor
    {
        public int Order { get; }
        Task PreReceive(IContainerScope scope,IEvent @event);
        Task Receive(IContainerScope scope, IEvent @event, Func<Task> next);
        Task PostReceive(IContainerScope scope, IEvent @event);        
    }

    public interface IEventReceiverInterceptorsMap
    {
        IReadOnlyList<IEventReceiverInterceptor> GetOrdered();
    }

    


}
