// Stands in for Swashbuckle.Core's filter interfaces (Swashbuckle.Swagger.IOperationFilter, IDocumentFilter, ISchemaFilter).
using System;
using System.Web.Http.Description;

namespace Swashbuckle.Swagger
{
    /// <summary>Changes the description of one API operation.</summary>
    public interface IOperationFilter
    {
        /// <summary>Changes <paramref name="operation"/>, described by <paramref name="apiDescription"/>.</summary>
        void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription);
    }

    /// <summary>Changes the whole Swagger document.</summary>
    public interface IDocumentFilter
    {
        /// <summary>Changes <paramref name="swaggerDoc"/>.</summary>
        void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer);
    }

    /// <summary>Changes the schema of one type.</summary>
    public interface ISchemaFilter
    {
        /// <summary>Changes <paramref name="schema"/>, the schema of <paramref name="type"/>.</summary>
        void Apply(Schema schema, SchemaRegistry schemaRegistry, Type type);
    }
}
