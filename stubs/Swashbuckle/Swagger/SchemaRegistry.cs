// Stands in for Swashbuckle.Core's Swashbuckle.Swagger.SchemaRegistry: the registry of the schemas of the document's
// types that is handed to every filter. This one maps a CLR type to a Swagger 2.0 schema (primitives inline, complex
// types as "#/definitions/..." references whose schemas it keeps in Definitions), and runs the schema filters on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Swashbuckle.Swagger
{
    /// <summary>The schemas of the types a document uses.</summary>
    public class SchemaRegistry
    {
        private readonly bool _useFullTypeNameInSchemaIds;
        private readonly IList<ISchemaFilter> _schemaFilters;
        private readonly Dictionary<Type, string> _ids = new Dictionary<Type, string>();

        /// <summary>Creates an empty registry.</summary>
        public SchemaRegistry(bool useFullTypeNameInSchemaIds = false, IEnumerable<ISchemaFilter> schemaFilters = null)
        {
            // Swashbuckle's own registry is built from the Json.NET serializer settings, custom
            // type mappings, model filters and further options, while this stub takes only the
            // full-name switch and the schema filters.
            _useFullTypeNameInSchemaIds = useFullTypeNameInSchemaIds;
            _schemaFilters = schemaFilters == null ? new List<ISchemaFilter>() : schemaFilters.ToList();
            Definitions = new Dictionary<string, Schema>();
        }

        /// <summary>The schemas of the complex types registered so far, by schema id.</summary>
        public IDictionary<string, Schema> Definitions { get; private set; }

        /// <summary>
        /// The schema of <paramref name="type"/>: inline for primitives, enums, arrays and dictionaries; a reference
        /// into <see cref="Definitions"/> for complex types (registered on first use).
        /// </summary>
        public Schema GetOrRegister(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            var underlying = Nullable.GetUnderlyingType(type) ?? type;

            Schema primitive = CreatePrimitiveSchema(underlying);
            if (primitive != null)
            {
                return primitive;
            }

            // Every enum becomes an integer schema that lists its numeric values here, whereas
            // Swashbuckle gives string values when it is told to describe enums as strings or when
            // the serializer settings hold a StringEnumConverter.
            if (underlying.IsEnum)
            {
                return new Schema
                {
                    type = "integer",
                    format = "int32",
                    @enum = Enum.GetValues(underlying).Cast<object>()
                        .Select(v => (object)Convert.ToInt64(v)).ToList(),
                };
            }

            Type valueType;
            if (TryGetDictionaryValueType(underlying, out valueType))
            {
                return new Schema { type = "object", additionalProperties = GetOrRegister(valueType) };
            }

            Type itemType;
            if (TryGetItemType(underlying, out itemType))
            {
                return new Schema { type = "array", items = GetOrRegister(itemType) };
            }

            if (underlying == typeof(object))
            {
                return new Schema { type = "object" };
            }

            return new Schema { @ref = "#/definitions/" + Register(underlying) };
        }

        private string Register(Type type)
        {
            string id;
            if (_ids.TryGetValue(type, out id))
            {
                return id;
            }

            id = SchemaIdFor(type);
            _ids[type] = id;

            var schema = new Schema { type = "object", properties = new Dictionary<string, Schema>() };
            Definitions[id] = schema;

            // Properties are read here by reflection under their CLR names, whereas Swashbuckle
            // reads them through the Json.NET contract resolver, so its property names follow the
            // serializer settings and its ignored members are left out.
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                schema.properties[property.Name] = GetOrRegister(property.PropertyType);
            }

            foreach (var filter in _schemaFilters)
            {
                filter.Apply(schema, this, type);
            }

            return id;
        }

        private string SchemaIdFor(Type type)
        {
            string name = _useFullTypeNameInSchemaIds ? (type.FullName ?? type.Name) : type.Name;
            if (type.IsGenericType)
            {
                int tick = name.IndexOf('`');
                string baseName = tick < 0 ? name : name.Substring(0, tick);
                name = baseName + "[" + string.Join(",", type.GetGenericArguments().Select(SchemaIdFor)) + "]";
            }
            return name.Replace('+', '.');
        }

        private static Schema CreatePrimitiveSchema(Type type)
        {
            if (type == typeof(short) || type == typeof(ushort) || type == typeof(int) || type == typeof(uint)
                || type == typeof(byte) || type == typeof(sbyte))
            {
                return new Schema { type = "integer", format = "int32" };
            }
            if (type == typeof(long) || type == typeof(ulong))
            {
                return new Schema { type = "integer", format = "int64" };
            }
            if (type == typeof(float))
            {
                return new Schema { type = "number", format = "float" };
            }
            if (type == typeof(double) || type == typeof(decimal))
            {
                return new Schema { type = "number", format = "double" };
            }
            if (type == typeof(bool))
            {
                return new Schema { type = "boolean" };
            }
            if (type == typeof(DateTime) || type == typeof(DateTimeOffset))
            {
                return new Schema { type = "string", format = "date-time" };
            }
            if (type == typeof(Guid))
            {
                return new Schema { type = "string", format = "uuid" };
            }
            if (type == typeof(byte[]))
            {
                return new Schema { type = "string", format = "byte" };
            }
            if (type == typeof(string) || type == typeof(char) || type == typeof(TimeSpan) || type == typeof(Uri))
            {
                return new Schema { type = "string" };
            }
            return null;
        }

        private static bool TryGetDictionaryValueType(Type type, out Type valueType)
        {
            var dictionary = FindGenericInterface(type, typeof(IDictionary<,>));
            if (dictionary != null)
            {
                valueType = dictionary.GetGenericArguments()[1];
                return true;
            }
            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                valueType = typeof(object);
                return true;
            }
            valueType = null;
            return false;
        }

        private static bool TryGetItemType(Type type, out Type itemType)
        {
            if (type.IsArray)
            {
                itemType = type.GetElementType();
                return true;
            }
            var enumerable = FindGenericInterface(type, typeof(IEnumerable<>));
            if (enumerable != null)
            {
                itemType = enumerable.GetGenericArguments()[0];
                return true;
            }
            if (typeof(IEnumerable).IsAssignableFrom(type))
            {
                itemType = typeof(object);
                return true;
            }
            itemType = null;
            return false;
        }

        private static Type FindGenericInterface(Type type, Type genericDefinition)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == genericDefinition)
            {
                return type;
            }
            return type.GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericDefinition);
        }
    }
}
