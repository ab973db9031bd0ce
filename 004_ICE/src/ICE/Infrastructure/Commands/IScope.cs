/*
 * Gives an implementing object a settable container scope property.
 */
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure.Commands
{
    public interface IScope
    {
        IContainerScope Scope { get; set; }
    }
}
