/*
 * Declares message gateways with Start and Send members, and a registry that stores gateways under
 * a name and returns them by that name.
 */
using System.Threading.Tasks;
using ICE.Infrastructure.Cloud;

namespace ICE.Infrastructure.Messaging.Ports
{
    public interface IMessageGateway
    {
        void Start();
        Task Send(IMessage message);
    }

    public interface IMessageGatewayRegistry
    {
        void Register(string name, IMessageGateway port);
        IMessageGateway Get(string name);
    }
}
