/*
 * Offers the same pre, around and post handling hooks as ICommandHandlerInterceptor, with matching
 * signatures, but without the Order property.
 */
using System;
using System.Threading.Tasks;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.IoC;

namespace ICE.Core.Commands.Interceptors
{
    public interface ICommandHandlerInterceptors
    {
        Task PreHandle(IContainerScope scope, ICommandDto command);
        Task<object> Handle(IContainerScope scope, ICommandDto command, Func<Task<object>> next);
        Task<object> PostHandle(IContainerScope scope, ICommandDto command, object result);
    }

}
