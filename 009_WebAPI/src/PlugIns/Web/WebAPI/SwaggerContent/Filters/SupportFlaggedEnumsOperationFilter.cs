using System;
using System.Linq;
using System.Reflection;
using System.Web.Http.Description;
using Swashbuckle.Swagger;
using Prinemex.WebService.WebAPI.Common;

namespace Prinemex.WebService.WebAPI.SwaggerContent.Filters
{
    /// <summary>
    /// Documents the enumerations decorated with <see cref="FlagsAttribute"/>: several of their values can be combined
    /// (in JSON as comma-separated names), so a parameter or body property of such a type is described as a string
    /// that lists the names and values, instead of as a choice of single values.
    /// </summary>
    public class SupportFlaggedEnumsOperationFilter : IOperationFilter
    {
        private const string DEFINITIONS_PREFIX = "#/definitions/";

        /// <summary>
        /// Describes the flagged enumeration parameters and body properties of <paramref name="operation"/>.
        /// </summary>
        /// <param name="operation">Represents a single API operation.</param>
        /// <param name="schemaRegistry">The registry of all schemas.</param>
        /// <param name="apiDescription">Description of an API operation, path, and parameters.</param>
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            foreach (ApiParameterDescription parameterDescription in apiDescription.ParameterDescriptions)
            {
                if (parameterDescription.ParameterDescriptor == null)
                {
                    continue;
                }

                Type parameterType = parameterDescription.ParameterDescriptor.ParameterType;

                if (SwaggerEnumHelper.IsFlaggedEnum(parameterType))
                {
                    Parameter parameter = operation.parameters.FirstOrDefault(p => p.name == parameterDescription.Name);
                    if (parameter != null)
                    {
                        parameter.type = "string";
                        parameter.format = null;
                        parameter.@enum = null;
                        parameter.description = SwaggerEnumHelper.AppendDescription(parameter.description, Describe(parameterType));
                    }
                }
                else if (parameterDescription.Source == ApiParameterSource.FromBody)
                {
                    DescribeFlaggedProperties(schemaRegistry, parameterType);
                }
            }
        }

        /// <summary>
        /// Describes the flagged enumeration properties in the schema of the complex type <paramref name="type"/>.
        /// </summary>
        private static void DescribeFlaggedProperties(SchemaRegistry schemaRegistry, Type type)
        {
            Schema schema = schemaRegistry.GetOrRegister(type);
            Schema definition;
            if (schema.@ref == null || !schema.@ref.StartsWith(DEFINITIONS_PREFIX, StringComparison.Ordinal) ||
                !schemaRegistry.Definitions.TryGetValue(schema.@ref.Substring(DEFINITIONS_PREFIX.Length), out definition) ||
                definition.properties == null)
            {
                return;
            }

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Schema propertySchema;
                if (SwaggerEnumHelper.IsFlaggedEnum(property.PropertyType) && definition.properties.TryGetValue(property.Name, out propertySchema))
                {
                    propertySchema.type = "string";
                    propertySchema.format = null;
                    propertySchema.@enum = null;
                    propertySchema.description = SwaggerEnumHelper.AppendDescription(propertySchema.description, Describe(property.PropertyType));
                }
            }
        }

        private static string Describe(Type flaggedEnumType)
        {
            return string.Format("{0} Values: {1}", Constants.DOCUMENTATION_JSON_FLAGS,
                SwaggerEnumHelper.DescribeValues(SwaggerEnumHelper.GetEnumType(flaggedEnumType)));
        }
    }
}
