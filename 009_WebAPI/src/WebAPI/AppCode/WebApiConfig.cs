/*
 * Builds the Web API configuration at startup in a fixed sequence: CORS, request-context setup,
 * model validation, conventional routes, an upload buffering policy, a JSON-only formatter set,
 * plug-ins, a clean-up filter and then attribute routes. Each stage writes a startup log line, and
 * indent/unindent pairs nest the log output of the formatter and plug-in stages.
 */
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Cors;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WebAPI.ActionFilters;
using Prinemex.WebService.WebAPI.Common;
using Prinemex.WebService.WebAPI.CustomMediaTypeFormatter;
using Prinemex.WebService.WebAPI.PlugIns;
using Prinemex.WebService.WebAPI.RequestContext;

namespace Prinemex.WebService.WebAPI
{
    /// <summary>
    /// Conifgurates the WebApi
    /// </summary>
    internal class WebApiConfig
    {
        /// <summary>
        /// Registers the specified configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        internal static void Register(HttpConfiguration config)
        {
            Global.WriteStartupLog("Enable CORS...", LogLevel.Trace);
            // Any origin, header and method is accepted, and SupportsCredentials lets browsers
            // send cookies or auth headers on cross-origin calls.
            config.EnableCors(new EnableCorsAttribute(origins: "*", headers: "*", methods: "*")
            {
                SupportsCredentials = true,
            });

            RequestContextConfig.Register(config);

            Global.WriteStartupLog("Enable Model Validation...", LogLevel.Trace);
            config.Filters.Add(new ModelStateValidationFilterAttribute());

            Global.WriteStartupLog("Setup controller routes...", LogLevel.Trace);
            RoutesConfig.SetupRoutes(config);

            config.Services.Replace(typeof(System.Web.Http.Hosting.IHostBufferPolicySelector), new UploadWebHostBufferPolicySelector());

            Global.WriteStartupLog("Configure the JSON formatter", LogLevel.Trace);
            Global.IndentStartupLog();

            //JSON Serializer
            config.Formatters.Clear();
            // Clearing first leaves this custom JSON formatter as the only formatter registered
            // here, so requests are read and responses written through it unless a plug-in adds
            // another.
            config.Formatters.Add(new CustomJsonMediaTypeFormatter());

            Global.UnindentStartupLog();

            Global.WriteStartupLog("Load PlugIns...", LogLevel.Trace);
            Global.IndentStartupLog();
            // Plug-ins are registered on GlobalConfiguration.Configuration rather than on the
            // config parameter.
            PlugInConfig.Register(GlobalConfiguration.Configuration);
            Global.UnindentStartupLog();

            //Attribute filters for logging and cleanup
            config.Filters.Add(new CleanUpActionFilter());

            config.MapHttpAttributeRoutes();
        }
    }
}
