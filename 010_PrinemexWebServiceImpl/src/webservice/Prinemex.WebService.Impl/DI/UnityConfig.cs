/*
 * Registers the application's types in a Unity container. RegisterLogging maps ILogging to a
 * single LoggingForNet instance. RegisterServices maps each class in this assembly to its matching
 * interface by convention and then adds explicit mappings. Dependencies are resolved when an
 * object is requested, not when it is registered.
 */
using Unity;
using Unity.Lifetime;
using Unity.Injection;
using Unity.RegistrationByConvention;
using System.Reflection;
using Prinemex.WebService.Binary;
using Prinemex.WebService.Caching;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Documents.Impl;
using Prinemex.WebService.Extensions;
using Prinemex.WebService.Impl.Caching;
using Prinemex.WebService.Impl.Extensions;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Mapping;
using Prinemex.WebService.Mapping.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.Members;
using Prinemex.WebService.Members.Impl;

namespace Prinemex.WebService.Impl.DI
{
    public static class UnityConfig
    {
        public static void RegisterLogging(IUnityContainer container)
        {
            container.RegisterType<ILogging, Logging.Impl.LoggingForNet>(new ContainerControlledLifetimeManager());
        }

        public static void RegisterServices(IUnityContainer container)
        {
            var assembly = typeof(UnityConfig).Assembly;

            // ContainerControlledLifetimeManager makes each cache a single shared instance per
            // container; mappings without a lifetime manager create a new object on every resolve.
            container.RegisterType<IObjectCache, InMemoryCache>(new ContainerControlledLifetimeManager());
            container.RegisterType<IObjectCache2, InMemoryCache2>(new ContainerControlledLifetimeManager());

            // The convention maps a class named Foo to an interface named IFoo; a later explicit
            // RegisterType for the same interface and default name replaces that mapping.
            container.RegisterTypes(
                AllClasses.FromAssemblies(assembly),
                WithMappings.FromMatchingInterface,
                WithName.Default
            );

            // additional service registration
            container.RegisterType<IWSObjectController, ObjectController>();
            container.RegisterType<IBinaryController, DocumentsController>();
            container.RegisterType<IMembersController, MembersController>();
            container.RegisterType<IMembersController2, MembersController2>();
            // One class serves both directory interfaces, but through two separate transient
            // registrations, so every resolve yields a new controller.
            container.RegisterType<Directories.IDirectoriesController2, Directories.Impl.DirectoriesController>();
            container.RegisterType<Directories.IDirectoriesController3, Directories.Impl.DirectoriesController>();
            
            container.RegisterType<IPrinemexStreamProvider, FileDataHandling>();
            container.RegisterType<IMappingManager, MappingManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IServiceExtensionLoader, FileSystemServiceExtensionLoader>(new ContainerControlledLifetimeManager());

            // The factory runs on every resolve and returns the connection held by the current
            // request context instead of building one.
            container.RegisterType<IPrinemexConnection>(
                new InjectionFactory(c => RequestContext.Current.RequestConnection));
        }
    }
}
