/*
 * Builds a sample GetAllAttributesResponseContainerDTO as an IExamplesProvider for
 * Swashbuckle.Examples. The sample is a success container holding one attribute in each of four
 * groups: relational, system, type-specific and virtual. Type-specific attributes are not a flat
 * list; they are grouped under an object type, each inside its own response container. Every
 * sample attribute leaves Value null, so the sample shows attribute definitions rather than stored
 * values.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Errors.DTO;
using Prinemex.WebService.I18N.DTO;
using Prinemex.WebService.ObjectTypes.DTO;

namespace Prinemex.WebService.WebAPI.ApiExamples.Attributes
{
    /// <summary>
    /// Example for <see cref="GetAllAttributesResponseContainerDTO"/>.
    /// </summary>
    public class GetAllAttributesResponseContainerDTOExample : Swashbuckle.Examples.IExamplesProvider
    {
        /// <summary>
        /// Returns the examples for the <see cref="GetAllAttributesResponseContainerDTO"/>.
        /// </summary>
        /// <returns>The examples for the <see cref="GetAllAttributesResponseContainerDTO"/>.</returns>
        public object GetExamples()
        {
            // HasErrors is false, but Error is an empty ErrorResponseDTO rather than null, so the
            // serialized sample still shows the error object's fields.
            return new GetAllAttributesResponseContainerDTO()
            {
                HasErrors = false,
                Error = new ErrorResponseDTO(),
                RelationalAttributes = new Collection<AttributeResponseDTO>()
                {
                    new AttributeResponseDTO
                    {
                        // A relational attribute whose display name "Path" differs from its
                        // internal Name "SubObjects"; IsSystem is false.
                        DisplayName = "Path",
                        IsSortable = true,
                        IsSystem = false,
                        Name = "SubObjects",
                        Type = WSValueType.TEXT,
                        Value = null
                    }
                },
                SystemAttributes = new Collection<AttributeResponseDTO>()
                {
                    new AttributeResponseDTO
                    {
                        // A system attribute (IsSystem true) named szLongName, the same name used
                        // by the other attribute examples in this namespace.
                        DisplayName = "Filename",
                        IsSortable = true,
                        IsSystem = true,
                        Name = "szLongName",
                        Type = WSValueType.TEXT,
                        Value = null
                    }
                },
                TypeSpecificAttributes = new Collection<ObjectTypeResponseContainerDTO>()
                {
                    new ObjectTypeResponseContainerDTO
                    {
                        // Each object type's attributes sit inside an
                        // ObjectTypeResponseContainerDTO with its own Error and HasErrors, nested
                        // within the outer container.
                        Item = new ObjectTypeResponseDTO
                        {
                            Attributes =
                            new Collection<AttributeResponseDTO>()
                            {
                                new AttributeResponseDTO
                                {
                                    // Inside the type-specific group, an attribute is a normal
                                    // AttributeResponseDTO; here szText00 is shown as "FirstName".
                                    DisplayName = "FirstName",
                                    IsSortable = true,
                                    IsSystem = false,
                                    Name = "szText00",
                                    Type = WSValueType.TEXT,
                                    Value = null
                                },
                            },
                            Entity = ObjectTypeEntityDTO.FILE,
                            Id = 2,
                            Name = "Employee",
                            ObjectType = new ObjectTypeFullIdentityI18NDTO
                            {
                                Entity = ObjectTypeEntityDTO.DIRECTORY,
                                Id = 4,
                                Name = "Employee",
                                DisplayName = "Employee"
                            }
                        },
                        Error = new ErrorResponseDTO(),
                        HasErrors = false,
                    }
                },
                VirtualAttributes = new Collection<AttributeResponseDTO>()
                {
                    new AttributeResponseDTO
                    {
                        // The virtual attribute's Name is wrapped in ## markers and uses the
                        // NUMERIC type, unlike the TEXT type of the other three groups.
                        DisplayName = "DMS state",
                        IsSortable = true,
                        IsSystem = false,
                        Name = "##ObjectStatus##",
                        Type = WSValueType.NUMERIC,
                        Value = null
                    }
                },
            };
        }
    }
}
