/*
 * Registers event handler interceptors with the container as singletons under
 * IEventHandlerInterceptor. It works one type at a time, or by scanning an assembly for every
 * concrete implementing type and calling the generic registration through reflection.
 */
using System.Linq;
using System.Reflection;
using ICE.Infrastructure.Events.Interceptors;
using ICE.Infrastructure.IoC;
using ICE.Infrastructure.Logging;

namespace ICE.Infrastructure.Events
{
    public static class EventsContainerBuilderExtensions
    {
        /// <summary>
        /// Fetched once, when the class is first used. If no logger factory is set by then, this
        /// keeps the muted logger even after a factory is configured.
        /// </summary>
        private static ILogger Log = LogManager.Get("EventsContainerBuilderExtensions");

        public static void RegisterInterceptorToBuilder<TInterceptor>(IRegistrationBuilder builder)
            where TInterceptor: IEventHandlerInterceptor
        {
            builder.Register<TInterceptor>().As<IEventHandlerInterceptor>().Singleton();
        }


        public static void RegisterEventInterceptor<TInterceptor>(this IRegistrationBuilder builder)
            where TInterceptor : IEventHandlerInterceptor
        {
            RegisterInterceptorToBuilder<TInterceptor>(builder);
        }

        public static void RegisterEventHandlerInterceptors(this IRegistrationBuilder builder, Assembly assembly)
        {
            Log.Trace("Register Event Interceptors {InterceptorsAssemblyName}", assembly.FullName);

            var interceptorType = typeof(IEventHandlerInterceptor);
            // Interfaces count as abstract in reflection, so the IsAbstract check drops them
            // together with abstract base classes such as EventHandlerInterceptorAbstract.
            var handlerTypes = assembly.GetTypes().Where(c => interceptorType.IsAssignableFrom(c)
                                                              && !c.IsAbstract);
            var method = typeof(EventsContainerBuilderExtensions).GetMethod("RegisterInterceptorToBuilder");
            foreach (var handlerType in handlerTypes)
            {
                var genericMethod = method.MakeGenericMethod(handlerType);
                // The method is static, so the builder given as the invoke target is ignored and
                // only the one in the argument array is used.
                genericMethod.Invoke(builder, new object[] { builder });
            }
        }
    }
}
