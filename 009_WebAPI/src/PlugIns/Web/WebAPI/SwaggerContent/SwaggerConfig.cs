using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Description;
using Swashbuckle.Application;
using Prinemex.WebService.WebAPI.Common;
using Prinemex.WebService.WebAPI.Configuration;
using Prinemex.WebService.WebAPI.PlugIns;
using Prinemex.WebService.WebAPI.SwaggerContent.Filters;

namespace Prinemex.WebService.WebAPI.SwaggerContent
{
    /// <summary>
    /// Provides the Register function that registers and configures Swagger
    /// </summary>
    public class SwaggerConfig
    {
        /// <summary>
        /// Registers and configures Swagger.
        /// </summary>
        /// <param name="httpConfig">The HttpConfiguration.</param>
        public static void Register(HttpConfiguration httpConfig)
        {
            // This assembly holds the embedded stylesheets, scripts, page and images that are
            // referenced below by manifest resource name.
            Assembly thisAssembly = typeof(SwaggerConfig).Assembly;
            httpConfig.EnableSwagger(c =>
            {
                // No trailing slash if no custom root url was set in web.config.,  
                // e.g. https://localhost:44331
                c.RootUrl(req => GetRootUrl(req));

                // The relative link resolves against the UI page, so it still points at the
                // generated JSON when the service runs under a virtual directory.
                string url = "<a href=\"../docs/v1\">swagger.json</a>";
                c.SingleApiVersion("v1", "prinemex Webservice").Description(
                    string.Format("Version {0} ({1})", Global.ServiceVersion, url));

                // Actions marked with ObsoleteAttribute are left out of the document.
                c.IgnoreObsoleteActions();

                // Incooperate the .xml file with the comments from the http controller.
                c.IncludeXmlComments(GetXmlCommentsPath());

                // Incorporate the .xml file with the comments from the plugin controllers.
                foreach (string pathToXmlComments in GetPlugInXmlCommentsPaths(httpConfig))
                {
                    // Only plug-in XML files that exist on disk reach this point; see
                    // GetPlugInXmlCommentsPaths.
                    c.IncludeXmlComments(pathToXmlComments);
                }

                // Full type names as schema ids keep DTOs that share a short name in different
                // namespaces from overwriting each other's schema.
                c.UseFullTypeNameInSchemaIds();

                //=> Configuration of the content type.
                c.OperationFilter<RequestContentTypesOperationFilter>();

                //=> Configuration of the response type.
                c.OperationFilter<ResponseContentTypesOperationFilter>();

                //=> Sets examples, which presented in the Swagger UI.
                c.OperationFilter<ApiExamplesOperationFilter>();

                //=> The Swashbuckle system does not support the upload of a file by default.
                c.OperationFilter<AddFileParameterOperationFilter>();

                //=> Support for enumerations decorated with FlagsAttribute.
                c.OperationFilter<SupportFlaggedEnumsOperationFilter>();

                //=> Enhance Swagger UI by providing additional information and functionality.
                c.DocumentFilter<EnumModelDetailsDocumentFilter>();

                //=> Adds support for the the collapsed group operations always sorted by name.
                c.DocumentFilter<SortOperationsAlphabeticallyDocumentFilter>();

                //=> Removes reserved fields for the Swashbuckle.WebApi.Schema generator configuration,  e.g. the 'item' field
                //from DTO classes which implement the 'IResponseContainerInterface' responsible for 
                //the appropriate response format generation.
                c.SchemaFilter<SwaggerExcludeFilter>();

                // See also 
                // https://github.com/domaindrivendev/Swashbuckle/issues/60
                // http://swagger.io/
            })
            .EnableSwaggerUi(c =>
            {
                // Each resource name is the assembly's manifest name, made of the namespace plus
                // the folder path joined by dots, so moving or renaming a file changes the name
                // that must appear here.
                c.InjectStylesheet(thisAssembly,
                    "Prinemex.WebService.WebAPI.SwaggerContent.Vendor.Foundation.css.foundation.min.css");
                c.InjectStylesheet(thisAssembly,
                    "Prinemex.WebService.WebAPI.SwaggerContent.Styles.CustomSwaggerStyle.css");
                c.InjectStylesheet(thisAssembly,
                    "Prinemex.WebService.WebAPI.SwaggerContent.Styles.loadingSpinner.css");
                c.InjectStylesheet(thisAssembly,
                    "Prinemex.WebService.WebAPI.SwaggerContent.Styles.invalidInput.css");
                // Hides the validator badge in the UI.
                c.DisableValidator();
                // Replaces the default UI page with the embedded index.html; the assets below are
                // served under the names given as the first argument.
                c.CustomAsset("index", thisAssembly, "Prinemex.WebService.WebAPI.SwaggerContent.index.html");
                c.CustomAsset("favIcon16x16", thisAssembly,
                    "Prinemex.WebService.WebAPI.SwaggerContent.images.wd-Produkticon - prinemex Web Service (016x016).png");
                c.CustomAsset("favIcon32x32", thisAssembly,
                    "Prinemex.WebService.WebAPI.SwaggerContent.images.wd-Produkticon - prinemex Web Service (032x032).png");
                c.CustomAsset("apiIcon", thisAssembly, 
                    "Prinemex.WebService.WebAPI.SwaggerContent.api-icon.png");
                c.CustomAsset("webServiceIcon", thisAssembly,
                    "Prinemex.WebService.WebAPI.SwaggerContent.prinemexWebService(048x048).png");
                c.CustomAsset("basicAuthScript", thisAssembly,
                    "Prinemex.WebService.WebAPI.SwaggerContent.basic-auth.js");

                //=> Setting SwaggerReadOnly flag to true will result in deactivation of the 'Try it out' button
                //to invoke web service operations.
                if (Global.WebAPIConfiguration.SwaggerReadOnly)
                {
                    // Called with no arguments, so no HTTP method may be submitted from the UI.
                    c.SupportedSubmitMethods();
                    // Both branches register the same asset name, so the page loads one script
                    // name and gets the read-only or the normal variant.
                    c.CustomAsset("customChangesScript", thisAssembly,
                        "Prinemex.WebService.WebAPI.SwaggerContent.custom-changes_readonly.js");
                }
                else
                {
                    c.CustomAsset("customChangesScript", thisAssembly,
                        "Prinemex.WebService.WebAPI.SwaggerContent.custom-changes.js");
                }
            });
        }

        /// <summary>
        /// Gets the root URL for Swagger in order to generate proper URLs for deployment on IIS.
        /// </summary>
        /// <param name="request">The current request.</param>
        /// <returns>A string representing the root URL.</returns>
        private static string GetRootUrl(HttpRequestMessage request)
        {
            // A missing, empty or whitespace-only setting falls back to a root derived from the
            // request.
            string configuredRootUrl = System.Configuration.ConfigurationManager.AppSettings["SwaggerRootUrl"];

            string toReturn;
            if (string.IsNullOrWhiteSpace(configuredRootUrl))
            {
                // No root url configured in web.config, so it is
                // derived from the request.
                toReturn = CreateDefaultRootUrl(request);
            }
            else
            {
                Uri tempUri;
                if (Uri.TryCreate(configuredRootUrl, UriKind.RelativeOrAbsolute, out tempUri))
                {
                    if (tempUri.IsAbsoluteUri)
                    {
                        toReturn = configuredRootUrl;
                    }
                    else
                    {
                        // Only the scheme and "://" are added; the configured text is otherwise
                        // kept as is, with no slash added or removed.
                        toReturn = string.Format("{0}://{1}",
                            request.RequestUri.Scheme, configuredRootUrl);
                    }
                }
                else
                {
                    // A value that cannot be parsed is ignored rather than reported, and the
                    // request-derived root is used.
                    toReturn = CreateDefaultRootUrl(request);
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Creates the default root URL.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>A string representing the root URL.</returns>
        private static string CreateDefaultRootUrl(HttpRequestMessage request)
        {
            // The request's own scheme is the default; a forwarded proto header overrides it
            // below.
            string httpScheme = request.RequestUri.Scheme;

            // If there's no X-Forwarded-Host header, then
            // we need to figure this out from the request.
            if (request.Headers.Contains(Constants.X_FORWARDED_HOST_KEY) ||
                    request.Headers.Contains(Constants.X_FORWARDED_PROTO_KEY))
            {
                // When only the proto header is present, host and port still come from the request
                // URI.
                string httpHost = request.RequestUri.Authority;

                if (request.Headers.Contains(Constants.X_FORWARDED_HOST_KEY))
                {
                    // Only the first header value is read, and only its part before the first
                    // X_FORWARDED_SPLITTER, so with a chain of proxies the first entry wins.
                    httpHost = request.Headers.GetValues(Constants.X_FORWARDED_HOST_KEY).First()
                        .Split(Constants.X_FORWARDED_SPLITTER)[0];
                }

                if (request.Headers.Contains(Constants.X_FORWARDED_PROTO_KEY))
                {
                    httpScheme = request.Headers.GetValues(Constants.X_FORWARDED_PROTO_KEY).First()
                        .Split(Constants.X_FORWARDED_SPLITTER)[0];
                }

                // This branch adds no virtual path root, unlike the direct-request branch below.
                return httpScheme + Constants.HTTP_SUFFIX + httpHost;
            }
            // No proxy, work it out.
            else
            {
                // Trailing TRIMEND_FORWARD_SLASH characters are removed from the virtual path root
                // before it is formatted into the URL.
                string virtualPathRoot = request.GetConfiguration()
                    .VirtualPathRoot.TrimEnd(Constants.TRIMEND_FORWARD_SLASH);
                // The Host header as sent by the client, including any port.
                string httpHost = request.Headers.Host;

                return string.Format(Constants.HTTP_MESSAGE_FORMAT, httpScheme, httpHost, virtualPathRoot);
            }
        }

        /// <summary>
        /// Gets the complete path to the XML file containing the comments defined .
        /// </summary>
        /// <returns>The complete path to the XML file containing the comments defined for the ApiController.</returns>
        /// <remarks>
        /// The XML file is  generated automatically during the build step in Visual Studio. 
        /// </remarks>
        private static string GetXmlCommentsPath()
        {
            // BaseDirectory normally ends with a separator, so none is inserted before App_Data.
            return string.Format("{0}App_Data\\Prinemex.WebService.WebAPI.XML", AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Gets the complete paths to the XML files containing the comments defined for 
        /// the plugin controllers.
        /// </summary>
        /// <param name="config">The http configuration instance, which contains the plugin paths.</param>
        /// <returns>All complete paths to the XML files containing the 
        /// comments defined for the plugin controllers.</returns>
        /// <remarks>
        /// The XML file is  generated automatically during the build step in Visual Studio. 
        /// </remarks>
        private static IList<string> GetPlugInXmlCommentsPaths(HttpConfiguration config)
        {
            IList<string> pathsToXmlComments = new List<string>();
            PlugInAssembliesResolver assembliesResolver = 
                config.Services.GetAssembliesResolver() as PlugInAssembliesResolver;

            // Without the plug-in resolver, no plug-in XML files are added; the result is an empty
            // list, never null.
            if (assembliesResolver == null)
            {
                return pathsToXmlComments;
            }

            string pathToPlugIns = assembliesResolver.GetPlugInPath();
            if (string.IsNullOrEmpty(pathToPlugIns))
            {
                return pathsToXmlComments;
            }

            foreach (Assembly curPlugInAssembly in assembliesResolver.GetPlugInAssemblies())
            {
                AssemblyName curAssName = curPlugInAssembly.GetName();
                // Assemblies without a name are skipped.
                if (curAssName == null)
                {
                    continue;
                }

                // The file is expected in the plug-in folder under the assembly's simple name,
                // e.g. an assembly named "PlugInA" gives <plug-in path>\PlugInA.XML.
                string pathToXmlComments = Path.Combine(pathToPlugIns, curAssName.Name) + ".XML";
                // Missing files are skipped, so a plug-in without documentation does not stop the
                // others from being included.
                if (!string.IsNullOrEmpty(pathToXmlComments) && File.Exists(pathToXmlComments))
                {
                    pathsToXmlComments.Add(pathToXmlComments);
                }
            }

            return pathsToXmlComments;
        }
    }
}
