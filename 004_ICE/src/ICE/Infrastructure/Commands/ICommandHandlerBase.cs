using System.Collections.Generic;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Commands
{
    /// <summary>
    /// Two-phase command contract: Invoke may run many times, then Commit or Rollback ends it.
    /// </summary>
    public interface ICommandHandlerBase
    {
        /// <summary>
        /// Wykonaj operację oznaczoną jako możliwa do wycofania. Ta operacja może być wykonana więcej niż raz.
        /// </summary>
        Task<object> InvokeAsync(object input, Dictionary<string, string> properties);

        /// <summary>
        /// Zatwierdź operację
        /// </summary>
        Task<object> CommitAsync(object input, Dictionary<string, string> properties);

        /// <summary>
        /// Wycofaj ostatnią operację na podstawie wyniku z ostatniego Invoke-a
        /// </summary>
        Task<object> RollbackAsync(object input, Dictionary<string, string> properties);
    }
}
