using System.Collections.Generic;
using System.Web.Http.Description;
using Swashbuckle.Swagger;

namespace Prinemex.WebService.WebAPI.SwaggerContent.Filters
{
    /// <summary>
    /// Sets the response content types of an operation: every operation answers with JSON; the operations that
    /// can send a file (the downloads and the work lock with download) also answer with "application/octet-stream".
    /// </summary>
    public class ResponseContentTypesOperationFilter : IOperationFilter
    {
        /// <summary>
        /// The content type of JSON responses.
        /// </summary>
        public const string JSON_CONTENT_TYPE = "application/json";

        /// <summary>
        /// The content type of file responses.
        /// </summary>
        public const string FILE_CONTENT_TYPE = "application/octet-stream";

        /// <summary>
        /// The ids ("Controller_Action") of the operations that can answer with a file.
        /// </summary>
        private static readonly ISet<string> fileOperationIds = new HashSet<string>
        {
            "Documents_Download",
            "Documents_WorkLock",
            "Directories_Download"
        };

        /// <summary>
        /// Sets the response content types of <paramref name="operation"/>.
        /// </summary>
        /// <param name="operation">Represents a single API operation.</param>
        /// <param name="schemaRegistry">The registry of all schemas.</param>
        /// <param name="apiDescription">Description of an API operation, path, and parameters.</param>
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            operation.produces.Clear();
            operation.produces.Add(JSON_CONTENT_TYPE);

            if (operation.operationId != null && fileOperationIds.Contains(operation.operationId))
            {
                operation.produces.Add(FILE_CONTENT_TYPE);
            }
        }
    }
}
