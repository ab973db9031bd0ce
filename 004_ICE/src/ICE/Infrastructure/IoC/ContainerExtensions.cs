/*
 * Registers command and event handlers with the container, either by type or by scanning an
 * assembly. Each handler is registered twice: as itself with scoped lifetime and under its base
 * handler interface as a singleton. Command handler registration also notifies every interceptor
 * in a static list, so those interceptors must be added before the handlers. Assembly scans find
 * types by reflection and call the generic registration method once per type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.Events;

namespace ICE.Infrastructure.IoC
{
    public static class ContainerExtensions
    {
        /// <summary>
        /// Shared by every builder in the process. Entries are only appended, never removed, and an
        /// interceptor added twice is notified twice.
        /// </summary>
        internal static List<IRegisterCommandInterceptor> interceptors = new List<IRegisterCommandInterceptor>();
        public static void RegisterCommandHandlerInterceptor(IRegisterCommandInterceptor interceptor)
        {
            interceptors.Add(interceptor);
        }


        /// <summary>
        /// Appends to the same static list as RegisterCommandHandlerInterceptor.
        /// </summary>
        public static void RegisterInterceptors(IRegistrationBuilder builder, IRegisterCommandInterceptor interceptor)
        {
            interceptors.Add(interceptor);
        }


        /// <summary>
        ///     Register a command handler
        /// </summary>
        /// <param name="builder"></param>
        /// <typeparam name="TCommandHandler"></typeparam>
        public static void RegisterCommandHandler<TCommandHandler>(this IRegistrationBuilder builder) where TCommandHandler : ICommandHandlerBase
        {
            RegisterCommandHandlerToBuilder<TCommandHandler>(builder);
        }


        /// <summary>
        ///     Register a command handler
        /// </summary>
        /// <param name="builder"></param>
        /// <typeparam name="TCommandHandler"></typeparam>
        public static void RegisterCommandHandlerToBuilder<TCommandHandler>(IRegistrationBuilder builder) where TCommandHandler : ICommandHandlerBase
        {
            builder.Register<TCommandHandler>().Scoped();
            builder.Register<TCommandHandler>().As<ICommandHandlerBase>().Singleton();

            // Interceptors added after this call are never told about this handler.
            foreach (var interceptor in interceptors)
            {
                interceptor.AfterRegisterCommand<TCommandHandler>();
            }
        }

        public static void RegisterCommandHandlersFromAssembly(this IRegistrationBuilder builder, Assembly assembly)
        {
            var handlerBaseClass = typeof(ICommandHandlerBase);

            // Matches ICommandHandlerBase itself and every type that implements it, including
            // abstract classes and interfaces; the IsAbstract check below drops both, since
            // reflection treats interfaces as abstract. GetTypes throws
            // ReflectionTypeLoadException if any type in the assembly cannot load.
            var types = assembly.GetTypes().Where(c => handlerBaseClass.IsAssignableFrom(c));
            // Found by its name as a string, so renaming or overloading
            // RegisterCommandHandlerToBuilder breaks this lookup.
            var method = typeof(ContainerExtensions).GetMethod("RegisterCommandHandlerToBuilder");
            foreach (var cmdType in types)
            {
                if (cmdType.IsAbstract) continue;
                var genericMethod = method.MakeGenericMethod(cmdType);
                // The method is static, so the target is null. Exceptions thrown inside the method
                // arrive wrapped in TargetInvocationException.
                genericMethod.Invoke(null, new object[] {builder});
            }
        }


        /// <summary>
        ///     Register an event handler
        /// </summary>
        /// <param name="builder"></param>
        /// <typeparam name="TEventHandler"></typeparam>
        public static void RegisterEventHandler<TEventHandler>(this IRegistrationBuilder builder) where TEventHandler : IEventHandlerBase
        {
            RegisterEventHandlerToBuilder<TEventHandler>(builder);
        }


        /// <summary>
        ///     Register an event handler
        /// </summary>
        /// <param name="builder"></param>
        /// <typeparam name="TEventHandler"></typeparam>
        public static void RegisterEventHandlerToBuilder<TEventHandler>(IRegistrationBuilder builder) where TEventHandler : IEventHandlerBase
        {
            builder.Register<TEventHandler>().Scoped();
            builder.Register<TEventHandler>().As<IEventHandlerBase>().Singleton();
        }

        public static void RegisterEventHandlersFromAssembly(this IRegistrationBuilder builder, Assembly assembly)
        {
            var method = typeof(ContainerExtensions).GetMethod("RegisterEventHandlerToBuilder");
            // Uses the same scan as for commands, with the abstract filter inside the query. Event
            // handlers trigger no interceptor notification.
            var types = assembly.GetTypes().Where(c => typeof(IEventHandlerBase).IsAssignableFrom(c)
                    && !c.IsAbstract);
            foreach (var evtType in types)
            {
                var genericMethod = method.MakeGenericMethod(evtType);
                genericMethod.Invoke(null, new object[] { builder });
            }
        }


        /// <summary>
        /// Scans the assembly twice, for command handlers first and then for event handlers.
        /// </summary>
        public static void RegisterHandlersFromAssembly(this IRegistrationBuilder builder, Assembly assembly)
        {
            builder.RegisterCommandHandlersFromAssembly(assembly);
            builder.RegisterEventHandlersFromAssembly(assembly);
        }
    }
}
