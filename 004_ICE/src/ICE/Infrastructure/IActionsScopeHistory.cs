/*
 * Records actions, optionally together with another history, and returns a path string.
 */
namespace ICE.Infrastructure
{
    public interface IActionsScopeHistory
    {
        string GetPath();
        void Register(IAction action);
        void Register(IActionsScopeHistory actionsScopeHistory, IAction action);
    }
}
