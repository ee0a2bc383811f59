using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http.Description;
using Swashbuckle.Swagger;

namespace Prinemex.WebService.WebAPI.SwaggerContent.Filters
{
    /// <summary>
    /// Adds the names of enumeration values to the model descriptions of the document: the schema of an enumeration
    /// property lists only numbers, so its description gets "Name = value" for each value.
    /// The models are the request and response types of the described actions and the types of their properties.
    /// </summary>
    public class EnumModelDetailsDocumentFilter : IDocumentFilter
    {
        /// <summary>
        /// Describes the enumeration properties of the models of <paramref name="swaggerDoc"/>.
        /// </summary>
        /// <param name="swaggerDoc">The document to filter.</param>
        /// <param name="schemaRegistry">The registry of all schemas.</param>
        /// <param name="apiExplorer">The api explorer.</param>
        public void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer)
        {
            IDictionary<string, Schema> definitions = swaggerDoc.definitions;
            if (definitions == null || definitions.Count == 0 || apiExplorer == null)
            {
                return;
            }

            HashSet<Type> models = new HashSet<Type>();
            foreach (ApiDescription apiDescription in apiExplorer.ApiDescriptions)
            {
                foreach (ApiParameterDescription parameter in apiDescription.ParameterDescriptions)
                {
                    if (parameter.ParameterDescriptor != null)
                    {
                        CollectModels(parameter.ParameterDescriptor.ParameterType, models);
                    }
                }

                if (apiDescription.ResponseDescription != null)
                {
                    CollectModels(apiDescription.ResponseDescription.ResponseType ?? apiDescription.ResponseDescription.DeclaredType, models);
                }
            }

            foreach (Type model in models)
            {
                Schema definition = FindDefinition(definitions, model);
                if (definition == null || definition.properties == null)
                {
                    continue;
                }

                foreach (PropertyInfo property in model.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    Type enumType = SwaggerEnumHelper.GetEnumType(property.PropertyType);
                    Schema propertySchema;
                    if (enumType != null && definition.properties.TryGetValue(property.Name, out propertySchema))
                    {
                        propertySchema.description = SwaggerEnumHelper.AppendDescription(propertySchema.description,
                            SwaggerEnumHelper.DescribeValues(enumType));
                    }
                }
            }
        }

        /// <summary>
        /// Adds <paramref name="type"/> (or its element type) and the complex types of its properties to <paramref name="models"/>.
        /// </summary>
        private static void CollectModels(Type type, HashSet<Type> models)
        {
            if (type == null)
            {
                return;
            }

            if (type.IsArray)
            {
                CollectModels(type.GetElementType(), models);
                return;
            }

            if (type.IsGenericType)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    CollectModels(argument, models);
                }
            }

            if (!type.IsClass || type == typeof(string) || type == typeof(object) || type.Namespace == null ||
                type.Namespace.StartsWith("System", StringComparison.Ordinal) || !models.Add(type))
            {
                return;
            }

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                CollectModels(property.PropertyType, models);
            }
        }

        /// <summary>
        /// The definition of <paramref name="type"/>: keyed by its full name or by its name.
        /// </summary>
        private static Schema FindDefinition(IDictionary<string, Schema> definitions, Type type)
        {
            Schema definition;
            if (type.FullName != null && definitions.TryGetValue(type.FullName.Replace('+', '.'), out definition))
            {
                return definition;
            }

            return definitions.TryGetValue(type.Name, out definition) ? definition : null;
        }
    }
}
