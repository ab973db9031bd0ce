/*
 * Typed command handler that adds strongly typed overloads of the base invoke, commit and rollback
 * operations. An implementer must supply both the object-typed base members and these typed ones.
 * Each takes the DTO plus a string property bag.
 */
using ICE.Infrastructure.CommandGateway;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Commands
{
    public interface ICommandHandler<TCommandDto> : ICommandHandlerBase
        where TCommandDto : ICommandDto
    {
        Task<object> InvokeAsync(TCommandDto input, Dictionary<string, string> properties);
        Task<object> CommitAsync(TCommandDto input, Dictionary<string, string> properties);
        Task<object> RollbackAsync(TCommandDto input, Dictionary<string, string> properties);
    }
}
