/*
 * Registry of gateway interceptors: Register adds one, and Get returns them as a List.
 */
using System.Collections.Generic;

namespace ICE.Infrastructure.CommandGateway.Interceptors
{
    public interface ICommandGatewayInterceptorsMap
    {
        List<ICommandGatewayInterceptor> Get();
        void Register(ICommandGatewayInterceptor interceptor);
    }
}
