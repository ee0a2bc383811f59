// Stands in for Swashbuckle.Core's Swashbuckle.Application.SwaggerDocsConfig.
// A plain stand-in: each configuration call only records its setting.
using System;
using System.Collections.Generic;
using System.Net.Http;
using Swashbuckle.Swagger;

namespace Swashbuckle.Application
{
    /// <summary>The recorded settings of the Swagger document.</summary>
    public class SwaggerDocsConfig
    {
        private readonly List<string> _xmlCommentsPaths = new List<string>();
        private readonly List<Func<IOperationFilter>> _operationFilters = new List<Func<IOperationFilter>>();
        private readonly List<Func<IDocumentFilter>> _documentFilters = new List<Func<IDocumentFilter>>();
        private readonly List<Func<ISchemaFilter>> _schemaFilters = new List<Func<ISchemaFilter>>();

        /// <summary>Creates an empty configuration for the given route template.</summary>
        public SwaggerDocsConfig(string routeTemplate)
        {
            RouteTemplate = routeTemplate;
        }

        /// <summary>The route template of the document.</summary>
        public string RouteTemplate { get; private set; }

        /// <summary>The recorded root url resolver (null if none).</summary>
        public Func<HttpRequestMessage, string> RootUrlResolver { get; private set; }

        /// <summary>The recorded API version (null if none).</summary>
        public InfoBuilder VersionInfo { get; private set; }

        /// <summary>Whether obsolete actions are left out.</summary>
        public bool IgnoresObsoleteActions { get; private set; }

        /// <summary>Whether schema ids use full type names.</summary>
        public bool UsesFullTypeNameInSchemaIds { get; private set; }

        /// <summary>The recorded XML comment files, in order.</summary>
        public IList<string> XmlCommentsPaths
        {
            get { return _xmlCommentsPaths.AsReadOnly(); }
        }

        /// <summary>The recorded operation filter factories, in order.</summary>
        public IList<Func<IOperationFilter>> OperationFilters
        {
            get { return _operationFilters.AsReadOnly(); }
        }

        /// <summary>The recorded document filter factories, in order.</summary>
        public IList<Func<IDocumentFilter>> DocumentFilters
        {
            get { return _documentFilters.AsReadOnly(); }
        }

        /// <summary>The recorded schema filter factories, in order.</summary>
        public IList<Func<ISchemaFilter>> SchemaFilters
        {
            get { return _schemaFilters.AsReadOnly(); }
        }

        /// <summary>Records how the root url is worked out from a request.</summary>
        public void RootUrl(Func<HttpRequestMessage, string> rootUrlResolver)
        {
            RootUrlResolver = rootUrlResolver;
        }

        /// <summary>Records the single API version and its title.</summary>
        public InfoBuilder SingleApiVersion(string version, string title)
        {
            VersionInfo = new InfoBuilder(version, title);
            return VersionInfo;
        }

        /// <summary>Records that obsolete actions are left out.</summary>
        public void IgnoreObsoleteActions()
        {
            IgnoresObsoleteActions = true;
        }

        /// <summary>Records an XML comments file.</summary>
        public void IncludeXmlComments(string filePath)
        {
            _xmlCommentsPaths.Add(filePath);
        }

        /// <summary>Records that schema ids use full type names.</summary>
        public void UseFullTypeNameInSchemaIds()
        {
            UsesFullTypeNameInSchemaIds = true;
        }

        /// <summary>Records an operation filter.</summary>
        public void OperationFilter<TFilter>() where TFilter : IOperationFilter, new()
        {
            _operationFilters.Add(() => new TFilter());
        }

        /// <summary>Records a document filter.</summary>
        public void DocumentFilter<TFilter>() where TFilter : IDocumentFilter, new()
        {
            _documentFilters.Add(() => new TFilter());
        }

        /// <summary>Records a schema filter.</summary>
        public void SchemaFilter<TFilter>() where TFilter : ISchemaFilter, new()
        {
            _schemaFilters.Add(() => new TFilter());
        }
    }
}
