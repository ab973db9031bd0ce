/*
 * Dispatches a command with a string property bag and returns an object result asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Commands
{
    public interface ICommandDispatcher
    {
        Task<object> Handle(ICommandDto command, Dictionary<string, string> properties);
    }
}
