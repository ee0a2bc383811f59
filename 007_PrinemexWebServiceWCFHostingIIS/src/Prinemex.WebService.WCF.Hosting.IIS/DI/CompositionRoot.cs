using Unity;
using Unity.Lifetime;
using System.ServiceModel;
using Prinemex.WebService.Impl.DI;
using Prinemex.WebService.Configuration;
using Prinemex.WebService.DTO.Impl;
using Prinemex.WebService.WCF.Service;
using Prinemex.WebService.WCF.Hosting.IIS.Configuration;
using Prinemex.WebService.Attributes;
using System.IdentityModel.Selectors;
using Prinemex.WebService.WCF.Hosting.IIS.Authentication;
using Prinemex.WebService.WCF.Hosting.IIS.Authentication.JwtAuthentication;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Impl.Authentication.JwtAuthentication;

namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    /// <summary>
    /// This class encapsulates the registration of interface implementations
    /// to use by the Unity Container.
    /// </summary>
    public static class CompositionRoot
    {
        /// <summary>
        /// This method is used to register all implementation types.
        /// </summary>
        /// <param name="container">The Unity container to use for the registration.</param>
        public static void RegisterServices(IUnityContainer container)
        {
            //IWebServiceConfiguration configuration
            container.RegisterType<IWebServiceConfiguration, Prinemex.WebService.WCF.Hosting.IIS.Configuration.WCFServiceConfiguration>(new ContainerControlledLifetimeManager());
            //LoggingFactory
            Prinemex.WebService.Impl.DI.UnityConfig.RegisterLogging(container);

            // These library registrations run after configuration and logging are registered. In
            // Unity a later registration of the same type replaces an earlier one.
            Prinemex.WebService.Impl.DI.UnityConfig.RegisterServices(container);
            Prinemex.WebService.DTO.Impl.UnityConfig.RegisterServices(container);
            Prinemex.WebService.WCF.Service.UnityConfig.RegisterServices(container);
            Prinemex.WebService.WCF.Contracts.UnityConfig.RegisterServices(container);

            //prinemex non-sortable-attribute manager implementation
            container.RegisterType<INonSortableAttributesProvider, ConfigFileNonSortableAttributesProvider>();

            //WCF
            container.RegisterType<UserNamePasswordValidator, CustomUserNamePasswordValidator>();

            //Authentication
            container.RegisterType<IJwtAuthenticationService, JwtAuthenticationService>();
            // Registered without a lifetime manager, so each resolve creates a new
            // InMemoryKeyProvider.
            container.RegisterType<IKeyProvider, InMemoryKeyProvider>();
        }
    }
}
