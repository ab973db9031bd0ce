/*
 * Scans one assembly for concrete command interceptor types and then event interceptor types,
 * registering each with the container.
 */
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.Events;

namespace ICE.Infrastructure.IoC
{
    public static class InterceptorContainerBuilderExtensions
    {
        public static void RegisterInterceptors(this IRegistrationBuilder builder, System.Reflection.Assembly assembly)
        {
            builder.RegisterCommandHandlerInterceptors(assembly);
            builder.RegisterEventHandlerInterceptors(assembly);
        }
    }
}
