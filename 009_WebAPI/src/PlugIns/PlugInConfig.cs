/*
 * Loads plug-ins at startup by swapping Web API's assembly and controller-type resolvers, then,
 * for each plug-in assembly, running its service registrators, its mapping configurations and its
 * route providers in that order. The order matters because route providers are resolved from
 * Global.Container, so their dependencies must already be registered. An exception inside one
 * assembly is logged and ends the work for that assembly only, so later assemblies are still
 * processed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Unity;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Mapping;
using Prinemex.WebService.PlugIns;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.Configuration;

namespace Prinemex.WebService.WebAPI.PlugIns
{
    /// <summary>
    /// The plug-in configuration.
    /// </summary>
    public class PlugInConfig
    {
        /// <summary>
        /// Registers the plug-ins.
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
            // Lets Web API search the plug-in assemblies for controllers as well.
            config.Services.Replace(typeof(IAssembliesResolver), Global.PlugInAssembliesResolver);
            config.Services.Replace(typeof(IHttpControllerTypeResolver), new PlugInBaseControllerTypeResolver());

            // Runs after both replacements, so routes mapped later are served by the new
            // resolvers.
            LoadPlugIns(config);
        }

        /// <summary>
        /// Loads all configured plug-ins.
        /// </summary>
        /// <param name="config">The <see cref="HttpConfiguration"/> instance.</param>
        private static void LoadPlugIns(HttpConfiguration config)
        {
            // The same collection is passed to all three steps below.
            var plugInAssemblies = Global.PlugInAssembliesResolver.GetPlugInAssemblies();

            Global.WriteStartupLog("Register all plug-in services (IoC container).");
            // Must come before SetupPlugInRoutes, which resolves controllers through this
            // container.
            SetupServiceRegistrations(Global.Container, plugInAssemblies);

            Global.WriteStartupLog("Register all plug-in type mappings.");
            SetupMappingConfigurations(Global.MappingManager, plugInAssemblies);

            Global.WriteStartupLog("Register all plug-in routes.", LogLevel.INFO);
            SetupPlugInRoutes(config, plugInAssemblies);
        }

        /// <summary>
        /// Sets up the plug-in routes.
        /// </summary>
        /// <remarks>
        /// This method only supports controllers which are located in an assembly otherwise the routes can not be registered.
        /// </remarks>
        private static void SetupPlugInRoutes(HttpConfiguration config, ICollection<Assembly> plugInAssemblies)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            if (plugInAssemblies == null)
            {
                throw new ArgumentNullException("plugInAssemblies");
            }

            // One pipeline is built here and shared by every route that needs authentication.
            HttpMessageHandler httpMessageHandler;
            try
            {
                var defaultAuthenticationHandler = AuthenticationConfig.GetAuthenticationHandlers();
                // Wraps the dispatcher so that the authentication handlers run before any
                // controller on routes that use this handler.
                httpMessageHandler = HttpClientFactory.CreatePipeline(new HttpControllerDispatcher(config), defaultAuthenticationHandler);
            }
            catch (Exception ex)
            {
                WriteStartupLogException("Could not create the authentication handlers pipeline.", ex);
                // If the pipeline can't be built, no plug-in route is mapped at all, not even
                // anonymous ones.
                return;
            }

            foreach (var pluginAssembly in plugInAssemblies)
            {
                if (pluginAssembly != null)
                {
                    try
                    {
                        // Interfaces count as abstract, so only concrete types remain; GetTypes
                        // throws if a type can't be loaded, which skips the whole assembly.
                        var controllerTypes = pluginAssembly.GetTypes().Where(type => typeof(IRouteProvider).IsAssignableFrom(type) && !type.IsAbstract).ToList();

                        if (controllerTypes == null || controllerTypes.Count() == 0)
                        {
                            continue;
                        }

                        foreach (var controllerType in controllerTypes)
                        {
                            // A controller instance is created only to read its RoutesSettings; a
                            // missing dependency throws and stops this assembly's remaining
                            // controllers, while routes already mapped stay registered.
                            var provider = Global.Container.Resolve(controllerType) as IRouteProvider;

                            if (provider != null)
                            {
                                //Register the custom routes
                                foreach (var routeSettings in provider.RoutesSettings)
                                {
                                    if (routeSettings != null)
                                    {
                                        Global.WriteStartupLog(string.Format("Setup the route for the '{0}' plug-in: {1}", routeSettings.Name, Global.WebAPIConfiguration.UrlPrefix + "/" + routeSettings.RouteTemplate));

                                        // Anonymous routes get no per-route handler, so the
                                        // authentication pipeline above does not run for them.
                                        if (routeSettings.AllowAnonymous)
                                        {
                                            config.Routes.MapHttpRoute(routeSettings.Name, Global.UrlPrefix + routeSettings.RouteTemplate, routeSettings.Defaults);
                                        }
                                        else
                                        {
                                            // For example, new RouteSettings("Foo", "foo/{id}",
                                            // defaults) has AllowAnonymous false and ends up here
                                            // with no constraints and the shared handler; a
                                            // duplicate route name throws and is caught below.
                                            config.Routes.MapHttpRoute(routeSettings.Name, Global.UrlPrefix + routeSettings.RouteTemplate, routeSettings.Defaults, null, httpMessageHandler);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the failure and moves on to the next assembly.
                        WriteStartupLogException(string.Format("Can not create the routes provider of the plug-in '{0}'.", pluginAssembly.FullName), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Sets up all import services of all plug-ins/assemblies.
        /// </summary>
        /// <param name="container">The DI container.</param>
        /// <param name="plugInAssemblies">The plug-in assemblies.</param>
        private static void SetupServiceRegistrations(IUnityContainer container, ICollection<Assembly> plugInAssemblies)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            if (plugInAssemblies == null)
            {
                throw new ArgumentNullException("plugInAssemblies");
            }

            foreach (var pluginAssembly in plugInAssemblies)
            {
                if (pluginAssembly != null)
                {
                    try
                    {
                        // GetInterfaces also lists inherited interfaces, so types that get
                        // IServiceRegistrator through a base class are included.
                        var configTypes = pluginAssembly.GetTypes().Where(type => !type.IsAbstract && type.GetInterfaces().Contains(typeof(IServiceRegistrator))).ToList();

                        foreach (var configType in configTypes)
                        {
                            // Needs a public parameterless constructor; otherwise CreateInstance
                            // throws and the rest of this assembly's registrators are skipped.
                            var registrator = Activator.CreateInstance(configType) as IServiceRegistrator;
                            if (registrator != null)
                            {
                                Global.WriteStartupLog(string.Format("Register services of the plug-in '{0}'.", configType.FullName));
                                // Registrations go into the shared container and can replace
                                // earlier mappings of the same interface.
                                registrator.RegisterServices(container);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        WriteStartupLogException(string.Format("The services registration of the plug-in '{0}' failed.", pluginAssembly.FullName), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Sets up all mapping configurations of all plug-ins/assemblies.
        /// </summary>
        /// <param name="mappingManager">The mapping manager.</param>
        /// <param name="plugInAssemblies">The plug-in assemblies.</param>
        private static void SetupMappingConfigurations(IMappingManager mappingManager, ICollection<Assembly> plugInAssemblies)
        {
            if (mappingManager == null)
            {
                throw new ArgumentNullException("mappingManager");
            }

            if (plugInAssemblies == null)
            {
                throw new ArgumentNullException("plugInAssemblies");
            }

            foreach (var pluginAssembly in plugInAssemblies)
            {
                if (pluginAssembly != null)
                {
                    try
                    {
                        // Uses the same selection rule as the service registrators.
                        var configTypes = pluginAssembly.GetTypes().Where(type => !type.IsAbstract && type.GetInterfaces().Contains(typeof(IMappingConfiguration))).ToList();
                        foreach (var configType in configTypes)
                        {
                            var mapping = Activator.CreateInstance(configType) as IMappingConfiguration;
                            if (mapping != null)
                            {
                                Global.WriteStartupLog(string.Format("Register type mappings of the plug-in '{0}'.", configType.FullName));
                                // Each configuration adds its maps to the one shared MapperConfig.
                                mapping.ConfigureMappings(mappingManager.MapperConfig);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        WriteStartupLogException(string.Format("The type mappings configuration of the plug-in '{0}' failed.", pluginAssembly.FullName), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Writes an exception to the startup log of the WebAPI and to the startup eventlog of Windows.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="logLevel">
        /// The log level.
        /// Default is <see cref="LogLevel.ERROR"/>
        /// </param>
        private static void WriteStartupLogException(string errorMessage, Exception exception, LogLevel logLevel = LogLevel.ERROR)
        {
            if (errorMessage == null)
            {
                throw new ArgumentNullException("errorMessage");
            }

            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            // The message and the exception go to the startup log as separate entries.
            Global.WriteStartupLog(errorMessage, logLevel);
            Global.WriteStartupLogException(exception, logLevel);
            // Always written as an Error entry whatever logLevel is, e.g. "Could not create the
            // authentication handlers pipeline.: " followed by the exception message.
            WindowsEventLogger.WriteEventLog(string.Format("{0}: {1}", errorMessage, exception.Message), EventLogEntryType.Error);
        }
    }
}
