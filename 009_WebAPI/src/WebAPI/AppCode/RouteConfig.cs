/*
 * Registers the service's conventional Web API routes from a fixed table, mapping them in table
 * order. Every route not marked anonymous shares one handler pipeline, in which the authentication
 * handlers run before the controller dispatcher. Anonymous routes are mapped without that
 * pipeline. The table is rebuilt on each call.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.PlugIns;

namespace Prinemex.WebService.WebAPI
{
    /// <summary>
    /// Configures the Routes for the application
    /// </summary>
    public class RoutesConfig
    {
        /// <summary>
        /// Setups the routes.
        /// </summary>
        /// <param name="config">The config.</param>
        public static void SetupRoutes(HttpConfiguration config)
        {
            List<RouteSettings> routeSettings = GetRoutesSettings();
            if (routeSettings != null)
            {
                var authenticationHandlers = AuthenticationConfig.GetAuthenticationHandlers();

                // One pipeline instance is built and reused by every protected route, so each of
                // them sends requests through the authentication handlers before a controller is
                // selected.
                HttpMessageHandler messageHandlerChain = HttpClientFactory.CreatePipeline(
                new HttpControllerDispatcher(config),
                    authenticationHandlers);

                foreach (RouteSettings route in routeSettings)
                {
                    Global.WriteStartupLog(string.Format("Setup the route for the '{0}'-Controller: {1}", route.Name, route.RouteTemplate), LogLevel.Detail);

                    // In the current table only SystemDetails is anonymous, so it is the only
                    // route mapped without the authentication chain.
                    if (route.AllowAnonymous)
                    {
                        config.Routes.MapHttpRoute(route.Name, route.RouteTemplate, route.Defaults);
                    }
                    else
                    {
                        // A per-route handler replaces the default controller dispatcher for this
                        // route, so matching requests run through the authentication chain built
                        // above.
                        config.Routes.MapHttpRoute(name: route.Name, routeTemplate: route.RouteTemplate, defaults: route.Defaults, constraints: null, handler: messageHandlerChain);
                    }
                }
            }
        }

        private static List<RouteSettings> GetRoutesSettings()
        {
            // Each template starts with Global.UrlPrefix and uses doubled braces, so interpolation
            // leaves literal {action} and {id} placeholders. For example, with a prefix of "api/",
            // Documents becomes "api/documents/{action}/{id}". Authentication has no {id} segment,
            // so its URLs end at the action name.
            return new List<RouteSettings>
            {
                new RouteSettings { Name = "Authentication", RouteTemplate = $"{Global.UrlPrefix}authentication/{{action}}",Defaults=new {  controller = "Authentication", id = RouteParameter.Optional } },
                new RouteSettings {Name = "Attributes", RouteTemplate = $"{Global.UrlPrefix}attributes/{{action}}/{{id}}", Defaults=new { dmsId = RouteParameter.Optional, controller = "Attributes", id = RouteParameter.Optional } },
                new RouteSettings {Name = "Directories", RouteTemplate = $"{Global.UrlPrefix}directories/{{action}}/{{id}}", Defaults=new { dmsId = RouteParameter.Optional, controller = "Directories", id = RouteParameter.Optional } },
                new RouteSettings {Name = "Documents", RouteTemplate = $"{Global.UrlPrefix}documents/{{action}}/{{id}}", Defaults=new { dmsId = RouteParameter.Optional, controller = "Documents", id = RouteParameter.Optional } },
                new RouteSettings {Name = "Search", RouteTemplate = $"{Global.UrlPrefix}search/{{action}}/{{id}}", Defaults=new { dmsId = RouteParameter.Optional, controller = "Search", id = RouteParameter.Optional } },
                new RouteSettings {Name = "ObjectTypes", RouteTemplate = $"{Global.UrlPrefix}objecttypes/{{action}}/{{id}}", Defaults=new { dmsId = RouteParameter.Optional, controller = "ObjectTypes", id = RouteParameter.Optional } },
                new RouteSettings {Name = "ChoiceLists", RouteTemplate = $"{Global.UrlPrefix}choicelists/{{action}}/{{id}}", Defaults=new { dmsId = RouteParameter.Optional, controller = "ChoiceLists", id = RouteParameter.Optional } },
                new RouteSettings {Name = "SystemDetails", RouteTemplate = $"{Global.UrlPrefix}systemDetails/{{action}}/{{id}}", Defaults=new { dmsId = RouteParameter.Optional, controller = "SystemDetails", id = RouteParameter.Optional }, AllowAnonymous=true },
            };
        }
    }
}
