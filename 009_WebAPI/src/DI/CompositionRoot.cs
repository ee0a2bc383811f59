/*
 * Fills the Web API's Unity container: first the registrations of two shared configuration
 * classes, then the Web API's own services, which Unity resolves over any earlier unnamed mapping
 * of the same interface.
 */
using Unity;
using Unity.Lifetime;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Impl.DI;
using Prinemex.WebService.Caching;
using Prinemex.WebService.Caching.Impl;
using Prinemex.WebService.WebAPI.Configuration;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Impl.Authentication.JwtAuthentication;
using Prinemex.WebService.WebAPI.Authentication.JwtAuthentication;

namespace Prinemex.WebService.WebAPI.DI
{
    /// <summary>
    /// The DI composition root
    /// </summary>
    public static class CompositionRoot
    {
        /// <summary>
        /// Registers the container services.
        /// </summary>
        /// <param name="container">The container.</param>
        public static void RegisterServices(IUnityContainer container)
        {
            // Called before the lines below, so that the lines below take effect if these classes
            // map the same interfaces.
            UnityConfig.RegisterServices(container);
            Prinemex.WebService.DTO.Impl.UnityConfig.RegisterServices(container);

            container.RegisterType<INonSortableAttributesProvider, ConfigFileNonSortableAttributesProvider>();
            // ContainerControlledLifetimeManager keeps one instance per container, so scoped child
            // containers resolve the same hash tag generator.
            container.RegisterType<IDataHashTagGenerator, DataHashTagGenerator>(new ContainerControlledLifetimeManager());

            container.RegisterType<IJwtAuthenticationService, JwtAuthenticationService>(new ContainerControlledLifetimeManager());

            // No lifetime manager is given, so each resolve creates a new key provider.
            container.RegisterType<IKeyProvider, InMemoryKeyProvider>();
        }
    }
}
