/*
 * Declares a disposable HTTP client that sends a request to a URL. It can return nothing, or wrap
 * the response body in HttpClientResponse as a string, a byte array or a stream.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Http
{
    public interface IHttpClient:IDisposable
    {
        /// <summary>
        /// The HTTP method is a string that defaults to POST, so GET and other methods must be
        /// passed explicitly.
        /// </summary>
        Task Send(string url, HttpClientRequest request, string method = "POST");
        Task<HttpClientResponse<string>> SendAndReceiveString(string url, HttpClientRequest request, string method = "POST");
        Task<HttpClientResponse<byte[]>> SendAndReceiveBytes(string url, HttpClientRequest request, string method = "POST");
        Task<HttpClientResponse<Stream>> SendAndReceiveStream(string url, HttpClientRequest request, string method = "POST");
    }
}
