/*
 * Exposes a single read-only service name string.
 */
namespace ICE.Infrastructure.Commands
{
    public interface IServiceNameResolver
    {
        public string ServiceName { get; }
    }
}
