/*
 * Hook that receives the outgoing HTTP client request together with its command, and returns
 * nothing.
 */
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.Http;


namespace ICE.Infrastructure.CommandGateway.ServiceChannels
{
    public interface IHttpClientChannelPlugin
    {
        void BeforeSend(HttpClientRequest request, ICommandDto command);
    }
}
