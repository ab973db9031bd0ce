/*
 * Adapts read-only query handlers to ICommandHandlerBase. InvokeAsync casts the untyped input and
 * forwards it to the abstract QueryAsync. CommitAsync and RollbackAsync are unsupported and always
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Commands
{
    public abstract class QueryHandler<TCommandDto> : ICommandHandlerBase, IScope
        where TCommandDto : ICommandDto
    {
        /// <summary>
        /// Settable scope required by IScope; this class itself never reads it, so it is only
        /// available to subclasses.
        /// </summary>
        public IContainerScope Scope { get; set; }

        public Task<object> CommitAsync(object input, Dictionary<string, string> properties)
        {
            throw new NotSupportedException();
        }

        public Task<object> InvokeAsync(object input, Dictionary<string, string> properties)
        {
            // A non-null input of another type makes this cast throw InvalidCastException before
            // QueryAsync is reached.
            return QueryAsync((TCommandDto)input, properties);
        }

        public abstract Task<object> QueryAsync(TCommandDto input, Dictionary<string, string> properties);

        public Task<object> RollbackAsync(object input, Dictionary<string, string> properties)
        {
            throw new NotSupportedException();
        }
    }
}
