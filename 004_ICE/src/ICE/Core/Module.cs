/*
 * Autofac module that registers types from this assembly whose namespace ends with .Components
 * under all their implemented interfaces, with one instance per lifetime scope.
 */
using System.Reflection;
using Autofac;

namespace Ice.Core
{
    public class Module : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // This is how types in Ice.Core.Components, such as AppMenuReader and
            // CobolApplicationData, are resolved through their interfaces.
            builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly())
                   .Where(a => a.Namespace.EndsWith(".Components"))
                   .AsImplementedInterfaces()
                   .InstancePerLifetimeScope();
        }
    }
}
