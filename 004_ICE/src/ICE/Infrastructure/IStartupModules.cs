/*
 * Runs a callback over each startup module, synchronously or asynchronously, with a name for the
 * action.
 */
using System;
using System.Threading.Tasks;
using ICE.Infrastructure.Utilities;

namespace ICE.Infrastructure
{
    public interface IStartupModules
    {
        void Each(Action<IStartupModule> action, string actionname);
        Task EachAsync(Func<IStartupModule, Task> action, string actionname);
    }
}
