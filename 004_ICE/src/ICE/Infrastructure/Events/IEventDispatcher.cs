/*
 * Dispatches an event with a string property bag; unlike ICommandDispatcher, it returns no result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Events
{

    public interface IEventDispatcher
    {
        Task Handle(IEvent @event, Dictionary<string, string> properties);
    }

    
}
