using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Swashbuckle.Swagger;

namespace Prinemex.WebService.WebAPI.SwaggerContent.Filters
{
    /// <summary>
    /// Removes from the schema of a type the properties that the JSON serializer of the service does not write:
    /// those marked <see cref="JsonIgnoreAttribute"/> or <see cref="IgnoreDataMemberAttribute"/>, and, in a
    /// <see cref="DataContractAttribute"/> type, those without <see cref="DataMemberAttribute"/>.
    /// </summary>
    public class SwaggerExcludeFilter : ISchemaFilter
    {
        /// <summary>
        /// Removes the properties of <paramref name="type"/> that are not serialized from <paramref name="schema"/>.
        /// </summary>
        /// <param name="schema">The schema of the type.</param>
        /// <param name="schemaRegistry">The registry of all schemas.</param>
        /// <param name="type">The type.</param>
        public void Apply(Schema schema, SchemaRegistry schemaRegistry, Type type)
        {
            if (schema == null || schema.properties == null || type == null)
            {
                return;
            }

            bool isDataContract = type.IsDefined(typeof(DataContractAttribute), true);

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!IsExcluded(property, isDataContract))
                {
                    continue;
                }

                string key = schema.properties.Keys.FirstOrDefault(k => string.Equals(k, property.Name, StringComparison.OrdinalIgnoreCase));
                if (key != null)
                {
                    schema.properties.Remove(key);
                    if (schema.required != null)
                    {
                        schema.required.Remove(key);
                    }
                }
            }
        }

        private static bool IsExcluded(PropertyInfo property, bool isDataContract)
        {
            if (property.IsDefined(typeof(JsonIgnoreAttribute), true) || property.IsDefined(typeof(IgnoreDataMemberAttribute), true))
            {
                return true;
            }

            return isDataContract && !property.IsDefined(typeof(DataMemberAttribute), true) && !property.IsDefined(typeof(JsonPropertyAttribute), true);
        }
    }
}
