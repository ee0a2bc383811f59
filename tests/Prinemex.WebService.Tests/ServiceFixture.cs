/*
 * Sets the static server name and session timeout, then fills a Unity container once with the
 * logging, service and mapping registrations for the whole "service" collection. SignIn builds a
 * fresh authentication context on each call and logs in through the connection manager. It then
 * stores the context in AuthenticationContext.Current, and the tests sign in before they resolve.
 */
using System;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.DTO.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Mapping;
using Unity;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>
    /// Builds the container the way Global.Application_Start does (010, 004 and 009 registrations, the mappings)
    /// against the in-memory Prinemex server stand-in, and signs in the way the Basic authentication handler does.
    /// </summary>
    public class ServiceFixture
    {
        public IUnityContainer Container { get; }

        public ServiceFixture()
        {
            ServiceContext.PrinemexServer = "localhost";
            ServiceContext.SessionTimeoutMinutes = 20;
            Container = new UnityContainer();
            Impl.DI.UnityConfig.RegisterLogging(Container);
            // The global logger comes from the container's logging registration and is set before
            // the services are registered.
            GlobalLog.Logger = Container.Resolve<ILogging>();
            WebAPI.DI.CompositionRoot.RegisterServices(Container);
            AutoMapperConfig.ConfigureMappings(Container.Resolve<IMappingManager>().MapperConfig);
        }

        /// <summary>Signs in as the Basic authentication handler does; throws what the server throws.</summary>
        public IAuthenticationContext SignIn(string user, string password)
        {
            // Clearing RequestContext.Current makes each sign-in start without request state from
            // the previous one.
            RequestContext.Current = null;
            IAuthenticationContext authContext = new AuthenticationContext { AuthenticationMode = EAuthenticationModes.Password };
            authContext.LoginCredentials.Name = user;
            authContext.LoginCredentials.Password = password;
            authContext.LoginCredentials.WMServer = ServiceContext.PrinemexServer;
            authContext.PrinemexServer = ServiceContext.PrinemexServer;
            // A failed login throws out of GetPrinemexConnection, as the wrong-password test
            // expects; otherwise IsAuthenticated copies the connection's LoggedIn.
            authContext.IsAuthenticated = ((Connection.Impl.Connection)PrinemexConnectionManager.GetPrinemexConnection(authContext)).LoggedIn;
            AuthenticationContext.Current = authContext;
            return authContext;
        }

        public T Resolve<T>()
        {
            return Container.Resolve<T>();
        }
    }

    /// <summary>
    /// Every class marked [Collection("service")] shares this one ServiceFixture, and xUnit doesn't
    /// run those classes in parallel with each other.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
