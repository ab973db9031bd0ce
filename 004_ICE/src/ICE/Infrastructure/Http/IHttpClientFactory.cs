/*
 * Returns an IHttpClient from a parameterless Get.
 */
using System.Net.Http;

namespace ICE.Infrastructure.Http
{
    public interface IHttpClientFactory
    {
        IHttpClient Get();
    }
}
