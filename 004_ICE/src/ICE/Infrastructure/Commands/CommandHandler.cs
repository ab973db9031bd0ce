/*
 * Base class for typed command handlers. Subclasses implement InvokeAsync and may override
 * CommitAsync and RollbackAsync, which otherwise complete with a null result. The untyped
 * interface overloads cast their input to TCommandDto and forward it to the typed ones.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Commands
{
    public abstract class CommandHandler<TCommandDto> : ICommandHandler<TCommandDto>
        where TCommandDto : ICommandDto
    {
        public IContainerScope Scope { get; set; }


        public abstract Task<object> InvokeAsync(TCommandDto input, Dictionary<string, string> properties);


        public virtual Task<object> CommitAsync(TCommandDto input, Dictionary<string, string> properties)
        {
            return Task.FromResult<object>(null);
        }


        public virtual Task<object> RollbackAsync(TCommandDto input, Dictionary<string, string> properties)
        {
            return Task.FromResult<object>(null);
        }


        /// <summary>
        /// These untyped overloads are virtual, so a subclass can replace the cast. An input of the
        /// wrong type throws InvalidCastException here.
        /// </summary>
        public virtual Task<object> CommitAsync(object input, Dictionary<string, string> properties)
        {
            return CommitAsync((TCommandDto)input, properties);
        }


        public virtual Task<object> InvokeAsync(object input, Dictionary<string, string> properties)
        {
            return InvokeAsync((TCommandDto)input, properties);
        }


        public virtual Task<object> RollbackAsync(object input, Dictionary<string, string> properties)
        {
            return RollbackAsync((TCommandDto)input, properties);
        }
    }
}
