// Stands in for Swashbuckle.Core's Swashbuckle.Application.HttpConfigurationExtensions (EnableSwagger).
// A plain stand-in: it records the configuration on the HttpConfiguration and generates no Swagger document.
using System;
using System.Web.Http;

namespace Swashbuckle.Application
{
    /// <summary>Turns the (recorded) Swagger configuration on for a Web API configuration.</summary>
    public static class HttpConfigurationExtensions
    {
        /// <summary>The route template the Swagger document would be served under.</summary>
        public const string DefaultDocsRouteTemplate = "swagger/docs/{apiVersion}";

        /// <summary>Runs <paramref name="configure"/> on a new <see cref="SwaggerDocsConfig"/> and records it.</summary>
        public static SwaggerEnabledConfiguration EnableSwagger(
            this HttpConfiguration httpConfig,
            Action<SwaggerDocsConfig> configure = null)
        {
            return EnableSwagger(httpConfig, DefaultDocsRouteTemplate, configure);
        }

        /// <summary>Runs <paramref name="configure"/> on a new <see cref="SwaggerDocsConfig"/> and records it.</summary>
        public static SwaggerEnabledConfiguration EnableSwagger(
            this HttpConfiguration httpConfig,
            string routeTemplate,
            Action<SwaggerDocsConfig> configure = null)
        {
            if (httpConfig == null)
            {
                throw new ArgumentNullException(nameof(httpConfig));
            }

            var docsConfig = new SwaggerDocsConfig(routeTemplate);
            configure?.Invoke(docsConfig);
            httpConfig.Properties[typeof(SwaggerDocsConfig)] = docsConfig;
            return new SwaggerEnabledConfiguration(httpConfig, docsConfig);
        }
    }
}
