/*
 * Offers the event handling hooks of IEventHandlerInterceptor without an Order property; all three
 * return plain tasks.
 */
using System;
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Events.Interceptors
{

    public interface IEventHandlerInterceptors
    {
        Task PreHandle(IContainerScope scope, IEvent @event);
        Task Handle(IContainerScope scope, IEvent @event, Func<Task> next);
        Task PostHandle(IContainerScope scope, IEvent @event);
    }


}
