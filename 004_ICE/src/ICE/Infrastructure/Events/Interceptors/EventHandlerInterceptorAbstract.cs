/*
 * Base class for event handler interceptors whose hooks pass straight through. PreHandle and
 * PostHandle finish at once and Handle only awaits the next step, so subclasses override only what
 * they need. Order defaults to zero.
 */
using System;
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Events.Interceptors
{
    public abstract class EventHandlerInterceptorAbstract : IEventHandlerInterceptor
    {
        public virtual int Order => 0;


        public virtual Task PreHandle(IContainerScope scope, IEvent @event)
        {
            return Task.CompletedTask;
        }


        public virtual Task Handle(IContainerScope scope, IEvent @event, Func<Task> next)
        {
            return next();
        }


        public virtual Task PostHandle(IContainerScope scope, IEvent @event)
        {
            return Task.CompletedTask;
        }
    }
}
