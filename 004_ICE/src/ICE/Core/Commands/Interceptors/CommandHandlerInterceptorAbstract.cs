/*
 * Base class for command handler interceptors in which every hook passes straight through.
 * PreHandle does nothing, Handle awaits the next step, and PostHandle returns the result
 * unchanged, so subclasses override only the hooks they need.
 */
using System;
using System.Threading.Tasks;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.IoC;

namespace ICE.Core.Commands.Interceptors
{
    public abstract class CommandHandlerInterceptorAbstract : ICommandHandlerInterceptor
    {
        /// <summary>
        /// Every subclass gets an Order of zero unless it overrides this.
        /// </summary>
        public virtual int Order => 0;


        public virtual Task PreHandle(IContainerScope scope, ICommandDto command)
        {
            return Task.CompletedTask;
        }


        public virtual Task<object> Handle(IContainerScope scope, ICommandDto command, Func<Task<object>> next)
        {
            // If an override never calls next, the step that next stands for never runs.
            return next();
        }


        public virtual Task<object> PostHandle(IContainerScope scope, ICommandDto command, object result)
        {
            return Task.FromResult(result);
        }
    }
}
