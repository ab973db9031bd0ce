/*
 * Exposes an IContainer through a read-only property.
 */
namespace ICE.Infrastructure.IoC
{
    public interface IContainerAccess
    {
        IContainer Container { get; }
    }
}
