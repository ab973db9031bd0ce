/*
 * Starts Central Pro: builds the Autofac container from Ice.Core's components, the program's own
 * components and its screens, subscribes every screen that handles events to the event aggregator
 * when it is created, and shows the shell.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Autofac;
using Caliburn.Micro;
using Ice.Components;
using Ice.Core.Interfaces;
using Ice.ViewModels;

namespace Ice
{
    public class AppBootstrapper : BootstrapperBase
    {
        private IContainer _container;

        public AppBootstrapper()
        {
            // Caliburn's Initialize runs Configure and hooks OnStartup to the application's
            // startup; without it _container stays null and no window opens.
            Initialize();
        }

        protected override void Configure()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<Core.Module>();
            builder.RegisterType<AppPaths>().As<IAppPaths>().SingleInstance();
            builder.RegisterType<UserContext>().As<IUserContext>().SingleInstance();
            builder.RegisterType<UserMessages>().AsSelf().SingleInstance();
            builder.RegisterType<WindowManager>().As<IWindowManager>().SingleInstance();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            // Each IScreen type in this assembly is resolved by its own type, and as a single
            // instance, so every request for a screen gets the same object.
            builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly())
                   .Where(t => typeof(IScreen).IsAssignableFrom(t))
                   .AsSelf()
                   .SingleInstance()
                   .OnActivated(e =>
                   {
                       // Because screens are single instances, this runs once per screen, so a
                       // handler is never subscribed twice.
                       if (e.Instance is IHandle)
                           e.Context.Resolve<IEventAggregator>().Subscribe(e.Instance);
                   });
            _container = builder.Build();
        }

        /// <summary>
        /// The key is ignored; an unregistered service makes Autofac throw.
        /// </summary>
        protected override object GetInstance(Type service, string key)
        {
            return _container.Resolve(service);
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            // Autofac answers IEnumerable<T> with every registration of T, and with an empty
            // sequence when there is none.
            return (IEnumerable<object>)_container.Resolve(typeof(IEnumerable<>).MakeGenericType(service));
        }

        protected override void BuildUp(object instance)
        {
            _container.InjectProperties(instance);
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // ShellViewModel is found through GetInstance thanks to the assembly scan, and the
            // registered IWindowManager shows its view as the main window.
            DisplayRootViewFor<ShellViewModel>();
        }
    }
}
