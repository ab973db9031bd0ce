/*
 * Registers command handler interceptors with the container as singletons under
 * ICommandHandlerInterceptor. It works one type at a time, or by scanning an assembly for every
 * concrete implementing type and invoking the generic registration method through reflection.
 */
using System.Linq;
using System.Reflection;
using ICE.Core.Commands.Interceptors;
using ICE.Infrastructure.IoC;
using ICE.Infrastructure.Logging;

namespace ICE.Infrastructure.Commands
{
    public static class CommandsContainerBuilderExtensions
    {
        /// <summary>
        /// Read once, when the class is first used. A logger factory configured after that point
        /// does not reach this field, which keeps the muted logger.
        /// </summary>
        private static ILogger Log = LogManager.Get("CommandsContainerBuilderExtensions");

        public static void RegisterInterceptorToBuilder<TInterceptor>(IRegistrationBuilder builder)
            where TInterceptor : ICommandHandlerInterceptor
        {
            builder.Register<TInterceptor>().As<ICommandHandlerInterceptor>().Singleton();
        }


        public static void RegisterCommandInterceptor<TInterceptor>(this IRegistrationBuilder builder)
            where TInterceptor : ICommandHandlerInterceptor
        {
            RegisterInterceptorToBuilder<TInterceptor>(builder);
        }

        public static void RegisterCommandHandlerInterceptors(this IRegistrationBuilder builder, Assembly assembly)
        {
            Log.Trace("Register Command Interceptors {InterceptorsAssemblyName}", assembly.FullName);

            var interceptorType = typeof(ICommandHandlerInterceptor);
            // The IsAbstract check drops interfaces as well as abstract classes, such as
            // CommandHandlerInterceptorAbstract itself.
            var handlerTypes = assembly.GetTypes().Where(c => interceptorType.IsAssignableFrom(c)
                                                              && !c.IsAbstract);
            // Found by its name as a string, so renaming or overloading
            // RegisterInterceptorToBuilder breaks this lookup.
            var method = typeof(CommandsContainerBuilderExtensions).GetMethod("RegisterInterceptorToBuilder");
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
