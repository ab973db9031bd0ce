using System.Collections.Generic;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Events
{

    /// <summary>
    /// Untyped handler entry point. The summary says the operation may run more than once.
    /// </summary>
    public interface IEventHandlerBase
    {
        /// <summary>
        /// Wykonaj operację oznaczoną jako możliwa do wycofania. Ta operacja może być wykonana więcej niż raz.
        /// </summary>
        Task<object> InvokeAsync(object input, Dictionary<string, string> properties);
    }

    /// <summary>
    /// Typed form of the handler contract.
    /// </summary>
    public interface IEventHandler<TEventDto> : IEventHandlerBase
        where TEventDto : IEvent
    {
        Task<object> InvokeAsync(TEventDto input,Dictionary<string, string> properties);
    }
}
