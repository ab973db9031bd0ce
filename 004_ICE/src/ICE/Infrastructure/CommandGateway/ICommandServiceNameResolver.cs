/*
 * Returns a service name string for a given command DTO.
 */
using ICE.Infrastructure.Commands;

namespace ICE.Infrastructure.CommandGateway
{
    public interface ICommandServiceNameResolver
    {
        string GetServiceName(ICommandDto command);
    }
}
