/*
 * Renders a route template string into a final string for a given command.
 */
using ICE.Infrastructure.Utilities.Caching;

namespace ICE.Infrastructure.Commands
{
    public interface ICommandRouteTemplateStrategy
    {
        string Render(string template, ICommandDto command);
    }
}
