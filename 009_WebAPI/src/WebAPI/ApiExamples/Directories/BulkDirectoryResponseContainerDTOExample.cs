/*
 * Supplies the bulk directory sample for Swashbuckle.Examples. It returns a plain Collection of
 * DirectoryResponseContainerDTO holding one directory, not a BulkDirectoryResponseContainerDTO
 * instance. The directory data matches DirectoryResponseContainerDTOExample field for field.
 */
using System;
using System.Collections.ObjectModel;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Directories.DTO;
using Prinemex.WebService.ObjectTypes.DTO;

namespace Prinemex.WebService.WebAPI.ApiExamples.Directories
{
    /// <summary>
    /// Example for the <see cref="BulkDirectoryResponseContainerDTO"/>.
    /// </summary>
    public class BulkDirectoryResponseContainerDTOExample : Swashbuckle.Examples.IExamplesProvider
    {
        /// <summary>
        /// Returns the examples for the <see cref="BulkDirectoryResponseContainerDTO"/>.
        /// </summary>
        /// <returns>The examples for the <see cref="BulkDirectoryResponseContainerDTO"/>.</returns>
        public object GetExamples()
        {
            // GetExamples returns object, so any shape can be returned; here it is the collection
            // itself.
            return new Collection<DirectoryResponseContainerDTO>
            {
                new DirectoryResponseContainerDTO
                {
                    // Only Item is set, so each container's Error and HasErrors keep their default
                    // values.
                    Item = new DirectoryResponseDTO
                    {
                        Attributes = new Collection<AttributeResponseDTO>()
                        {
                            new AttributeResponseDTO
                            {
                                // Unlike the attribute-listing samples, this attribute carries a
                                // Value. Location "\" is the parent path, and LocationComplete
                                // "\Employees" is that path joined with Name.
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
                }
            };
        }
    }
}
