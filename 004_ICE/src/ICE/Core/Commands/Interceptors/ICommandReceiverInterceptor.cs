/*
 * Declares interceptors for receiving commands, each with an integer Order. PreReceive and
 * PostReceive return plain tasks, while Receive wraps the next step through next and returns its
 * result object. The map returns the interceptors as an ordered read-only list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.IoC;

namespace ICE.Core.Commands.Interceptors
{
    public interface ICommandReceiverInterceptor
    {
        public int Order { get; }
        Task PreReceive(IContainerScope scope,ICommandDto command);
        Task<object> Receive(IContainerScope scope, ICommandDto command, Func<Task<object>> next);
        Task PostReceive(IContainerScope scope, ICommandDto command);        
    }

    public interface ICommandReceiverInterceptorsMap
    {
        IReadOnlyList<ICommandReceiverInterceptor> GetOrdered();
    }

    


}
