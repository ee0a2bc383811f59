using Prinemex.WebService.Attributes.DTO;

namespace Prinemex.WebService.WebAPI.SwaggerContent.ApiExamples.Attributes
{
    /// <summary>
    /// Creates the attributes shown in the API examples of the Swagger UI.
    /// </summary>
    public static class AttributeExamplesFactory
    {
        /// <summary>
        /// Creates an attribute with a name and a value.
        /// </summary>
        /// <param name="name">The attribute name.</param>
        /// <param name="value">The attribute value.</param>
        /// <returns>The attribute.</returns>
        public static AttributeDTO CreateDefault(string name, object value)
        {
            return new AttributeDTO
            {
                Name = name,
                Value = value
            };
        }
    }
}
