// Stands in for Swashbuckle.Core's Swagger 2.0 document model (Swashbuckle.Swagger.SwaggerDocument, Info, PathItem,
// Operation, Parameter, Response, Schema, ...): plain data holders whose lower-case field names follow the Swagger 2.0
// specification, as the filters of the code use them (operation.operationId, .consumes, .parameters, swaggerDoc.paths).
using System.Collections.Generic;

namespace Swashbuckle.Swagger
{
    /// <summary>A Swagger 2.0 document.</summary>
    public class SwaggerDocument
    {
        public readonly string swagger = "2.0";
        public Info info;
        public string host;
        public string basePath;
        public IList<string> schemes;
        public IList<string> consumes;
        public IList<string> produces;
        /// <summary>
        /// Paths and definitions start as empty dictionaries here, while Swashbuckle declares these
        /// fields without a value, so they stay null until something sets them.
        /// </summary>
        public IDictionary<string, PathItem> paths = new Dictionary<string, PathItem>();
        public IDictionary<string, Schema> definitions = new Dictionary<string, Schema>();
        public IDictionary<string, Parameter> parameters;
        public IDictionary<string, Response> responses;
        public IDictionary<string, SecurityScheme> securityDefinitions;
        public IList<IDictionary<string, IEnumerable<string>>> security;
        public IList<Tag> tags;
        public ExternalDocs externalDocs;
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }

    /// <summary>The API's title, version and description.</summary>
    public class Info
    {
        public string version;
        public string title;
        public string description;
        public string termsOfService;
        public Contact contact;
        public License license;
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }

    /// <summary>Contact of the API.</summary>
    public class Contact
    {
        public string name;
        public string url;
        public string email;
    }

    /// <summary>Licence of the API.</summary>
    public class License
    {
        public string name;
        public string url;
    }

    /// <summary>The operations of one path.</summary>
    public class PathItem
    {
        public string @ref;
        public Operation get;
        public Operation put;
        public Operation post;
        public Operation delete;
        public Operation options;
        public Operation head;
        public Operation patch;
        public IList<Parameter> parameters;
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }

    /// <summary>One API operation.</summary>
    public class Operation
    {
        /// <summary>
        /// Tags, consumes, produces, parameters and responses start empty here, while Swashbuckle
        /// declares them without a value, so code run against the real model may find them null, as
        /// operation.parameters is when an action takes no parameters.
        /// </summary>
        public IList<string> tags = new List<string>();
        public string summary;
        public string description;
        public ExternalDocs externalDocs;
        public string operationId;
        public IList<string> consumes = new List<string>();
        public IList<string> produces = new List<string>();
        public IList<Parameter> parameters = new List<Parameter>();
        public IDictionary<string, Response> responses = new Dictionary<string, Response>();
        public IList<string> schemes;
        public bool? deprecated;
        public IList<IDictionary<string, IEnumerable<string>>> security;
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }

    /// <summary>The type description shared by parameters, headers and array items.</summary>
    public class PartialSchema
    {
        public string type;
        public string format;
        public PartialSchema items;
        public string collectionFormat;
        public object @default;
        public int? maximum;
        public bool? exclusiveMaximum;
        public int? minimum;
        public bool? exclusiveMinimum;
        public int? maxLength;
        public int? minLength;
        public string pattern;
        public int? maxItems;
        public int? minItems;
        public bool? uniqueItems;
        public IList<object> @enum;
        public int? multipleOf;
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }

    /// <summary>One parameter of an operation ("in": query, header, path, formData or body).</summary>
    public class Parameter : PartialSchema
    {
        public string @ref;
        public string name;
        public string @in;
        public string description;
        public bool? required;
        public Schema schema;
    }

    /// <summary>One response of an operation.</summary>
    public class Response
    {
        public string description;
        public Schema schema;
        public IDictionary<string, Header> headers;
        public object examples;
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }

    /// <summary>A response header.</summary>
    public class Header : PartialSchema
    {
        public string description;
    }

    /// <summary>The schema of a type.</summary>
    public class Schema
    {
        public string @ref;
        public string format;
        public string title;
        public string description;
        public object @default;
        public int? multipleOf;
        public int? maximum;
        public bool? exclusiveMaximum;
        public int? minimum;
        public bool? exclusiveMinimum;
        public int? maxLength;
        public int? minLength;
        public string pattern;
        public int? maxItems;
        public int? minItems;
        public bool? uniqueItems;
        public int? maxProperties;
        public int? minProperties;
        public IList<string> required;
        public IList<object> @enum;
        public string type;
        public Schema items;
        public IList<Schema> allOf;
        public IDictionary<string, Schema> properties;
        public Schema additionalProperties;
        public string discriminator;
        public bool? readOnly;
        public Xml xml;
        public ExternalDocs externalDocs;
        public object example;
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }

    /// <summary>XML naming of a schema.</summary>
    public class Xml
    {
        public string name;
        public string @namespace;
        public string prefix;
        public bool? attribute;
        public bool? wrapped;
    }

    /// <summary>A tag of operations.</summary>
    public class Tag
    {
        public string name;
        public string description;
        public ExternalDocs externalDocs;
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }

    /// <summary>A link to outside documentation.</summary>
    public class ExternalDocs
    {
        public string description;
        public string url;
    }

    /// <summary>A security scheme (basic, apiKey, oauth2).</summary>
    public class SecurityScheme
    {
        public string type;
        public string description;
        public string name;
        public string @in;
        public string flow;
        public string authorizationUrl;
        public string tokenUrl;
        public IDictionary<string, string> scopes;
        public Dictionary<string, object> vendorExtensions = new Dictionary<string, object>();
    }
}
