/*
 * Repeats the three receive hooks of ICommandReceiverInterceptor without the Order property.
 * PostReceive is given no result, unlike the handler-side PostHandle.
 */
using System;
using System.Threading.Tasks;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.IoC;

namespace ICE.Core.Commands.Interceptors
{
    public interface ICommandReceiverInterceptors
    {
        Task PreReceive(IContainerScope scope,ICommandDto command);
        Task<object> Receive(IContainerScope scope, ICommandDto command, Func<Task<object>> next);
        Task PostReceive(IContainerScope scope, ICommandDto command);        

    }

    


}
