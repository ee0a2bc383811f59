using System.Linq;
using System.Web.Http.Description;
using Swashbuckle.Swagger;

namespace Prinemex.WebService.WebAPI.SwaggerContent.Filters
{
    /// <summary>
    /// Sets the request content types of an operation: the service reads request bodies as JSON only
    /// (its only formatter is the JSON formatter), so an operation with a body parameter consumes
    /// "application/json", and one without a body consumes nothing (file uploads add their own type).
    /// </summary>
    public class RequestContentTypesOperationFilter : IOperationFilter
    {
        /// <summary>
        /// The content type of request bodies.
        /// </summary>
        public const string JSON_CONTENT_TYPE = "application/json";

        /// <summary>
        /// Sets the request content types of <paramref name="operation"/>.
        /// </summary>
        /// <param name="operation">Represents a single API operation.</param>
        /// <param name="schemaRegistry">The registry of all schemas.</param>
        /// <param name="apiDescription">Description of an API operation, path, and parameters.</param>
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            operation.consumes.Clear();

            bool hasBody = apiDescription.ParameterDescriptions.Any(p => p.Source == ApiParameterSource.FromBody);
            if (hasBody)
            {
                operation.consumes.Add(JSON_CONTENT_TYPE);
            }
        }
    }
}
