/*
 * Hooks around an outgoing HTTP request, each receiving the scope, URL, method and request.
 */
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Http
{
    public interface IHttpRequestInterceptor
    {
        Task PreRequest(IContainerScope scope, string url, string method, HttpClientRequest request);
        Task PostRequest(IContainerScope scope, string url, string method, HttpClientRequest request);
    }
}
