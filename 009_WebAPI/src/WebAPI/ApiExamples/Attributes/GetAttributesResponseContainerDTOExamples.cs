/*
 * Builds a sample GetAttributesResponseContainerDTO for Swashbuckle.Examples: a success container
 * with a single flat attribute list.
 */
using System;
using System.Collections.ObjectModel;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Errors.DTO;

namespace Prinemex.WebService.WebAPI.ApiExamples.Attributes
{
    /// <summary>
    /// Example for <see cref="GetAttributesResponseContainerDTO"/>.
    /// </summary>
    public class GetAttributesResponseContainerDTOExamples : Swashbuckle.Examples.IExamplesProvider
    {
        /// <summary>
        /// Returns the examples for the <see cref="GetAttributesResponseContainerDTO"/>.
        /// </summary>
        /// <returns>The examples for the <see cref="GetAttributesResponseContainerDTO"/>.</returns>
        public object GetExamples()
        {
            // As in the other container samples, HasErrors is false while Error is an empty object
            // rather than null.
            return new GetAttributesResponseContainerDTO()
            {
                HasErrors = false,
                Error = new ErrorResponseDTO(),
                Attributes = new Collection<AttributeResponseDTO>()
                    {
                        new AttributeResponseDTO
                        {
                            // The entry matches the system attribute szLongName in
                            // GetAllAttributesResponseContainerDTOExample.
                            DisplayName = "Filename",
                            IsSortable = true,
                            IsSystem = true,
                            Name = "szLongName",
                            Type = WSValueType.TEXT,
                            Value = null
                        }
                    }
            };
        }
    }
}
