/*
 * Base class for typed event handlers. The untyped InvokeAsync required by the interface casts its
 * input to TEvent and forwards it to the abstract typed overload that subclasses implement.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Events
{
    public abstract class EventHandler<TEvent> : IEventHandler<TEvent>
        where TEvent : IEvent
    {
        public IContainerScope Scope { get; set; }

        /// <summary>
        /// Handle the event and return the result
        /// </summary>
        /// <param name="input"></param>
        /// <param name="properties"></param>
        /// <returns></returns>
        public abstract Task<object> InvokeAsync(TEvent input, Dictionary<string, string> properties);


        /// <summary>
        /// Implement interfaces InvokeAsync
        /// </summary>
        /// <param name="input"></param>
        /// <param name="properties"></param>
        /// <returns></returns>
        public Task<object> InvokeAsync(object input, Dictionary<string, string> properties)
        {
            // An input of another type throws InvalidCastException. Null reaches the typed
            // overload only when TEvent is a reference type.
            return InvokeAsync((TEvent)input, properties);
        }
    }
}
