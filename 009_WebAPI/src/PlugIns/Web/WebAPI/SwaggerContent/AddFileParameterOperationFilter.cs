using Swashbuckle.Swagger;
using System.Web.Http.Description;

namespace Prinemex.WebService.WebAPI.SwaggerContent
{
    /// <summary>
    /// Configuration of the Swagger UI to provide an option to upload files.
    /// </summary>
    public class AddFileParameterOperationFilter : IOperationFilter
    {
        /// <summary>
        /// Configures the Swagger UI to provide an option to upload files.
        /// </summary>
        /// <param name="operation">Represents a single API operation.</param>
        /// <param name="schemaRegistry">The registry of all schemas.</param>
        /// <param name="apiDescription">Description of an API operation, path, and parameters.</param>
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            // The match is exact and case-sensitive, so only this one operation gets the file
            // field and every other operation is left unchanged.
            if (operation.operationId == "Documents_Upload")
            {
                // Swagger 2.0 allows a parameter of type "file" only in formData, and only when
                // the operation consumes multipart/form-data.
                operation.consumes.Add("multipart/form-data");
                operation.parameters.Add(new Parameter
                {
                    name = "file",
                    required = true,
                    type = "file",
                    description = "The document, that should be uploaded.",
                    @in = "formData",
                });
            }
        }
    }
}
