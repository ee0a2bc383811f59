using Swashbuckle.Swagger;
using System.Linq;
using System.Web.Http.Description;

namespace Prinemex.WebService.WebAPI.SwaggerContent
{
    /// <summary>
    /// Sorts the Swagger operations alphabetically and displays them in a defined order in
    /// the Swagger UI.
    /// </summary>
    public class SortOperationsAlphabeticallyDocumentFilter : IDocumentFilter
    {
        /// <summary>
        /// Sorts the Swagger operations alphabetically and displays them in a defined order in
        /// the Swagger UI.
        /// </summary>
        /// <param name="swaggerDoc">The document to filter.</param>
        /// <param name="schemaRegistry">The registry of all schemas.</param>
        /// <param name="apiExplorer">The api explorer.</param>
        public void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer)
        {
            // Ordering is by path key using the default string comparer, not by tag or operation
            // name.
            var sortedPathItems = swaggerDoc.paths.OrderBy(e => e.Key).ToList();
            // The paths are re-added in sorted order so the serialized document lists them in that
            // order.
            swaggerDoc.paths = sortedPathItems.ToDictionary(e => e.Key, e => e.Value);
        }
    }
}
