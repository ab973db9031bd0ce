/*
 * Offers the receive-side event hooks of IEventReceiverInterceptor without Order, each returning a
 * plain Task.
 */
using System;
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Events.Interceptors
{

    public interface IEventReceiverInterceptors
    {
        Task PreReceive(IContainerScope scope,IEvent @event);
        Task Receive(IContainerScope scope, IEvent @event, Func<Task> next);
        Task PostReceive(IContainerScope scope, IEvent @event);        

    }

    


}
