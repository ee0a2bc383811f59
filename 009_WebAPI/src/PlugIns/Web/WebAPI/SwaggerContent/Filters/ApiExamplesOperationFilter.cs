using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.Description;
using Swashbuckle.Examples;
using Swashbuckle.Swagger;
using OperationResponse = Swashbuckle.Swagger.Response;

namespace Prinemex.WebService.WebAPI.SwaggerContent.Filters
{
    /// <summary>
    /// Puts the examples that an action names with <see cref="SwaggerRequestExampleAttribute"/> and
    /// <see cref="SwaggerResponseExampleAttribute"/> into the operation: a request example into the schema of the
    /// body parameter of that type, a response example into the response of that status code.
    /// </summary>
    public class ApiExamplesOperationFilter : IOperationFilter
    {
        /// <summary>
        /// The content type the examples are given for.
        /// </summary>
        public const string EXAMPLE_CONTENT_TYPE = "application/json";

        private const string DEFINITIONS_PREFIX = "#/definitions/";

        /// <summary>
        /// Sets the examples of <paramref name="operation"/>.
        /// </summary>
        /// <param name="operation">Represents a single API operation.</param>
        /// <param name="schemaRegistry">The registry of all schemas.</param>
        /// <param name="apiDescription">Description of an API operation, path, and parameters.</param>
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            foreach (SwaggerRequestExampleAttribute attribute in apiDescription.ActionDescriptor.GetCustomAttributes<SwaggerRequestExampleAttribute>())
            {
                ApiParameterDescription bodyParameter = apiDescription.ParameterDescriptions.FirstOrDefault(p =>
                    p.Source == ApiParameterSource.FromBody && p.ParameterDescriptor != null &&
                    p.ParameterDescriptor.ParameterType == attribute.RequestType);
                if (bodyParameter == null)
                {
                    continue;
                }

                Parameter parameter = operation.parameters.FirstOrDefault(p => p.name == bodyParameter.Name);
                if (parameter == null)
                {
                    continue;
                }

                if (parameter.schema == null)
                {
                    parameter.schema = schemaRegistry.GetOrRegister(attribute.RequestType);
                }

                Schema schema = parameter.schema;
                Schema definition;
                if (schema.@ref != null && schema.@ref.StartsWith(DEFINITIONS_PREFIX, StringComparison.Ordinal) &&
                    schemaRegistry.Definitions.TryGetValue(schema.@ref.Substring(DEFINITIONS_PREFIX.Length), out definition))
                {
                    schema = definition;
                }

                schema.example = CreateExample(attribute.ExamplesProviderType);
            }

            foreach (SwaggerResponseExampleAttribute attribute in apiDescription.ActionDescriptor.GetCustomAttributes<SwaggerResponseExampleAttribute>())
            {
                string statusCode = ((int)attribute.StatusCode).ToString();

                OperationResponse response;
                if (!operation.responses.TryGetValue(statusCode, out response))
                {
                    response = new OperationResponse { description = attribute.StatusCode.ToString() };
                    operation.responses[statusCode] = response;
                }

                response.examples = new Dictionary<string, object>
                {
                    { EXAMPLE_CONTENT_TYPE, CreateExample(attribute.ExamplesProviderType) }
                };
            }
        }

        private static object CreateExample(Type examplesProviderType)
        {
            IExamplesProvider provider = Activator.CreateInstance(examplesProviderType) as IExamplesProvider;
            if (provider == null)
            {
                throw new InvalidOperationException(string.Format("The type '{0}' is no {1}.", examplesProviderType, typeof(IExamplesProvider).Name));
            }

            return provider.GetExamples();
        }
    }
}
