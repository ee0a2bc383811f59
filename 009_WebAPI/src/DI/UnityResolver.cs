using Unity;
using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.DI
{
    /// <summary>
    /// The Dependency injection container class for web api.
    /// </summary>
    public class UnityResolver : IDependencyResolver
    {
        /// <summary>
        /// The container
        /// </summary>
        protected IUnityContainer Container;

        /// <summary>
        /// The logger
        /// </summary>
        protected ILogging Logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnityResolver"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="logger">The logger.</param>
        /// <exception cref="System.ArgumentNullException">
        /// container
        /// or
        /// logger
        /// </exception>
        public UnityResolver(IUnityContainer container, ILogging logger)
        {
            // Both are required; scopes created by BeginScope pass the same logger on.
            this.Container = container ?? throw new ArgumentNullException(nameof(container));
            this.Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Gets the service of a specified type or null if it is not registered.
        /// </summary>
        /// <param name="serviceType">The service to be resolved.</param>
        /// <returns>
        /// The requested service or object, or null if it cannot be resolved.
        /// </returns>
        public object GetService(Type serviceType)
        {
            try
            {
                // Web API asks for many unregistered types and expects null for them so it can
                // fall back to its defaults; Unity can still build unregistered concrete classes.
                return Container.Resolve(serviceType);
            }
            catch (ResolutionFailedException)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets implementation instances of all registrations for an interface. These implementations are all created without any specified name.
        /// </summary>
        /// <param name="serviceType">The service to be resolved.</param>
        /// <returns>
        /// All requested services or object. Retruns an empty list if none of a registration of a type can be resolved.
        /// </returns>
        public IEnumerable<object> GetServices(Type serviceType)
        {
            try
            {
                return Container.ResolveAll(serviceType);
            }
            catch (ResolutionFailedException)
            {
                // A resolution failure yields an empty list, never null.
                return new List<object>();
            }
        }

        /// <summary>
        /// Begins a scope of resolution.
        /// </summary>
        /// <returns>
        /// An object defining a resolution scope.
        /// </returns>
        public IDependencyScope BeginScope()
        {
            // Web API opens a scope per request; each gets its own child container, so disposing
            // it leaves the root and its singletons intact.
            return new UnityResolver(Container.CreateChildContainer(), Logger);
        }

        /// <summary>
        /// Releases the allocated managed and unmanaged DI container resources.
        /// </summary>
        public void Dispose()
        {
            // Only child containers are disposed; a dispose call on the root only logs a warning,
            // so singletons survive.
            if (Container.Parent != null)
            {
                Container.Dispose();
            }
            else
            {
                Logger.Write("Tried to dispose the main DI container", LogLevel.WARN);
            }
        }
    }
}
