// Stands in for Swashbuckle.Core's Swashbuckle.Application.SwaggerUiConfig.
// A plain stand-in: each configuration call only records its setting; no UI is served.
using System.Collections.Generic;
using System.Reflection;

namespace Swashbuckle.Application
{
    /// <summary>The recorded settings of the Swagger UI.</summary>
    public class SwaggerUiConfig
    {
        private readonly List<EmbeddedAsset> _stylesheets = new List<EmbeddedAsset>();
        private readonly Dictionary<string, EmbeddedAsset> _customAssets = new Dictionary<string, EmbeddedAsset>();

        /// <summary>Creates an empty UI configuration for the given route template.</summary>
        public SwaggerUiConfig(string routeTemplate)
        {
            RouteTemplate = routeTemplate;
            SubmitMethods = new[] { "get", "put", "post", "delete", "options", "head", "patch" };
            ValidatorEnabled = true;
        }

        /// <summary>The route template of the UI.</summary>
        public string RouteTemplate { get; private set; }

        /// <summary>The HTTP methods the UI may send ("Try it out").</summary>
        public IList<string> SubmitMethods { get; private set; }

        /// <summary>Whether the online validator badge is shown.</summary>
        public bool ValidatorEnabled { get; private set; }

        /// <summary>The injected stylesheets, in order.</summary>
        public IList<EmbeddedAsset> Stylesheets
        {
            get { return _stylesheets.AsReadOnly(); }
        }

        /// <summary>The custom assets by name.</summary>
        public IDictionary<string, EmbeddedAsset> CustomAssets
        {
            get { return _customAssets; }
        }

        /// <summary>Records a stylesheet embedded in <paramref name="resourceAssembly"/>.</summary>
        public void InjectStylesheet(Assembly resourceAssembly, string resourceName, string media = "screen", bool isTemplate = false)
        {
            _stylesheets.Add(new EmbeddedAsset(resourceAssembly, resourceName, media));
        }

        /// <summary>Records that the online validator is not used.</summary>
        public void DisableValidator()
        {
            ValidatorEnabled = false;
        }

        /// <summary>Records an asset embedded in <paramref name="resourceAssembly"/> that replaces the UI's asset at <paramref name="path"/>.</summary>
        public void CustomAsset(string path, Assembly resourceAssembly, string resourceName, bool isTemplate = false)
        {
            _customAssets[path] = new EmbeddedAsset(resourceAssembly, resourceName, null);
        }

        /// <summary>Records the HTTP methods the UI may send; none turns "Try it out" off.</summary>
        public void SupportedSubmitMethods(params string[] httpMethods)
        {
            SubmitMethods = httpMethods ?? new string[0];
        }
    }

    /// <summary>A resource embedded in an assembly.</summary>
    public class EmbeddedAsset
    {
        /// <summary>Creates the asset description.</summary>
        public EmbeddedAsset(Assembly resourceAssembly, string resourceName, string media)
        {
            ResourceAssembly = resourceAssembly;
            ResourceName = resourceName;
            Media = media;
        }

        /// <summary>The assembly holding the resource.</summary>
        public Assembly ResourceAssembly { get; private set; }

        /// <summary>The manifest resource name.</summary>
        public string ResourceName { get; private set; }

        /// <summary>The media of a stylesheet (null for other assets).</summary>
        public string Media { get; private set; }
    }
}
