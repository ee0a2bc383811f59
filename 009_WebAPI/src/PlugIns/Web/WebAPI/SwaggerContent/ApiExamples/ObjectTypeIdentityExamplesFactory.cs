using Prinemex.WebService.ObjectTypes.DTO;

namespace Prinemex.WebService.WebAPI.SwaggerContent.ApiExamples.ObjectTypes
{
    /// <summary>
    /// Creates the object type identities shown in the API examples of the Swagger UI.
    /// </summary>
    public static class ObjectTypeIdentityExamplesFactory
    {
        /// <summary>
        /// Creates an object type identity with an id and a name.
        /// </summary>
        /// <param name="id">The object type id.</param>
        /// <param name="name">The object type name.</param>
        /// <returns>The object type identity.</returns>
        public static ObjectTypeIdentityDTO CreateDefault(long id, string name)
        {
            return new ObjectTypeIdentityDTO
            {
                Id = id,
                Name = name
            };
        }
    }
}
