// Stands in for Swashbuckle.Core's Swashbuckle.Application.SwaggerEnabledConfiguration (EnableSwaggerUi).
// A plain stand-in: it records the UI configuration on the HttpConfiguration and serves no UI.
using System;
using System.Web.Http;

namespace Swashbuckle.Application
{
    /// <summary>What EnableSwagger returns: the recorded docs configuration, from which the UI can be enabled.</summary>
    public class SwaggerEnabledConfiguration
    {
        /// <summary>The route template the Swagger UI would be served under.</summary>
        public const string DefaultUiRouteTemplate = "swagger/ui/{*assetPath}";

        private readonly HttpConfiguration _httpConfig;

        /// <summary>Creates the result of EnableSwagger.</summary>
        public SwaggerEnabledConfiguration(HttpConfiguration httpConfig, SwaggerDocsConfig docsConfig)
        {
            _httpConfig = httpConfig;
            DocsConfig = docsConfig;
        }

        /// <summary>The recorded docs configuration.</summary>
        public SwaggerDocsConfig DocsConfig { get; private set; }

        /// <summary>Runs <paramref name="configure"/> on a new <see cref="SwaggerUiConfig"/> and records it.</summary>
        public SwaggerUiConfig EnableSwaggerUi(Action<SwaggerUiConfig> configure = null)
        {
            return EnableSwaggerUi(DefaultUiRouteTemplate, configure);
        }

        /// <summary>Runs <paramref name="configure"/> on a new <see cref="SwaggerUiConfig"/> and records it.</summary>
        public SwaggerUiConfig EnableSwaggerUi(string routeTemplate, Action<SwaggerUiConfig> configure = null)
        {
            var uiConfig = new SwaggerUiConfig(routeTemplate);
            configure?.Invoke(uiConfig);
            _httpConfig.Properties[typeof(SwaggerUiConfig)] = uiConfig;
            return uiConfig;
        }
    }
}
