/*
 * Chooses the ICommandFormatter to apply to a given command DTO.
 */
namespace ICE.Infrastructure.Commands
{
    public interface ICommandFormatterResolver
    {
        ICommandFormatter ResolveFormatter(ICommandDto command);
    }
}
