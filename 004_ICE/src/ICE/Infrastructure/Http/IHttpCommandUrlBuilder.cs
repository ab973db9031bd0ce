/*
 * Combines a service URL with a command to produce a request URL string.
 */
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.Utilities.Caching;

namespace ICE.Infrastructure.Http
{
    public interface IHttpCommandUrlBuilder
    {
        string BuildUrl(string serviceUrl, ICommandDto command);
    }
}
