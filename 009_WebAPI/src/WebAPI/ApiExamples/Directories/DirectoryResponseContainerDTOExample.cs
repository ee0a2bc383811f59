/*
 * Builds a sample DirectoryResponseContainerDTO for Swashbuckle.Examples: one directory
 * "Employees" at the root. Its data is identical to the single entry in
 * BulkDirectoryResponseContainerDTOExample.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Directories.DTO;
using Prinemex.WebService.ObjectTypes.DTO;

namespace Prinemex.WebService.WebAPI.ApiExamples.Directories
{
    /// <summary>
    /// Example for <see cref="DirectoryResponseContainerDTO"/>.
    /// </summary>
    public class DirectoryResponseContainerDTOExample : Swashbuckle.Examples.IExamplesProvider
    {
        /// <summary>
        /// Returns the examples for the <see cref="DirectoryResponseContainerDTO"/>.
        /// </summary>
        /// <returns>The examples for the <see cref="DirectoryResponseContainerDTO"/>.</returns>
        public object GetExamples()
        {
            // Only Item is set on the container, so its Error and HasErrors stay at their default
            // values.
            return new DirectoryResponseContainerDTO
            {
                Item = new DirectoryResponseDTO
                {
                    Attributes = new Collection<AttributeResponseDTO>()
                    {
                        new AttributeResponseDTO
                        {
                            // The attribute szText00 carries the value "Employees", which here
                            // equals the directory Name. LocationComplete is Location "\" joined
                            // with Name, and ParentPrinemexObject is left null.
                            DisplayName = "Title",
                            IsSortable = true,
                            IsSystem = false,
                            Name = "szText00",
                            Type = WSValueType.TEXT,
                            Value = "Employees",
                        }
                    },
                    Id = 2,
                    Location = @"\",
                    Name = "Employees",
                    LocationComplete = @"\Employees",
                    ObjectType = new ObjectTypeIdentityDTO()
                    {
                        Id = 4,
                        Name = "EmployeesType"
                    },
                    ParentPrinemexObject = null
                }
            };
        }
    }
}
