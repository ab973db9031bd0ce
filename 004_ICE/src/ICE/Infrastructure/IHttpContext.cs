/*
 * Abstraction over one HTTP exchange. On the request side it checks the path prefix and headers,
 * and reads query parameters, headers and cookies. On the response side it checks and adds
 * headers, adds or clears cookies, and redirects. It can also write bytes, a stream or HTML as the
 * response, and it exposes IsHandled. Cookies can be added with or without a CookieConfiguration.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Primitives;
using ICE.Infrastructure.Http;

namespace ICE.Infrastructure
{
    public interface IHttpContext
    {
        bool IsRequestPathStartsWithSegments(string segment);
        bool IsResponseHeadersContainsKey(string key);
        bool IsRequestHeadersContainsKey(string key);
        void AddResponseHeader(string key, StringValues value);
        void ClearAllCookies(string[] exclude = null);
        void AddCookieResponse(string key, string value);
        void AddCookieResponse(string key, string value, CookieConfiguration configuration);
        string GetCookieRequest(string key);
        void Redirect(string url);
        bool IsHandled { get; }
        Task ReturnBytes(byte[] bytes, string name, string contentType = null);
        Task ReturnStream(System.IO.Stream stream);
        string GetQueryParam(string key);
        Task ReturnHtml(string html);
        string GetRequestHeader(string key);
    }
}
