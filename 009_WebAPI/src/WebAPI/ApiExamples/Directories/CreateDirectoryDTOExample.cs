/*
 * Builds a sample CreateDirectoryDTO request body for Swashbuckle.Examples. The attribute and the
 * object type identity come from the shared example factories rather than being written inline.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Directories.DTO;
using Prinemex.WebService.WebAPI.SwaggerContent.ApiExamples.Attributes;
using Prinemex.WebService.WebAPI.SwaggerContent.ApiExamples.ObjectTypes;

namespace Prinemex.WebService.WebAPI.ApiExamples.Directories
{
    /// <summary>
    /// Example for <see cref="CreateDirectoryDTO"/>.
    /// </summary>
    public class CreateDirectoryDTOExample : Swashbuckle.Examples.IExamplesProvider
    {
        /// <summary>
        /// Returns the examples for the <see cref="CreateDirectoryDTO"/>.
        /// </summary>
        /// <returns>The examples for the <see cref="CreateDirectoryDTO"/>.</returns>
        public object GetExamples()
        {
            // The sample asks for one directory named "Directory name" at the root "\", with
            // CreateTree false and an object type identity of id 0 named "Standard".
            return new CreateDirectoryDTO
            {
                CreateTree = false,
                Item = new NewDirectoryDTO
                {
                    Attributes = new Collection<AttributeDTO>() { AttributeExamplesFactory.CreateDefault("Attribute", "Value") },
                    Location = @"\",
                    Name = "Directory name",
                    ObjectType = ObjectTypeIdentityExamplesFactory.CreateDefault(0, "Standard")
                }
            };
        }
    }
}
