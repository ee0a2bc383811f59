using System.Collections.ObjectModel;
using Prinemex.WebService.Attributes.DTO;

namespace Prinemex.WebService.WebAPI.ApiExamples.Attributes
{
    /// <summary>
    /// Example for <see cref="AttributeFlagsValuesDTO"/>.
    /// </summary>
    public class AttributeFlagsValuesDTOExamples : Swashbuckle.Examples.IExamplesProvider
    {
        /// <summary>
        /// Returns the examples for the <see cref="AttributeFlagsValuesDTO"/>.
        /// </summary>
        /// <returns>The examples for the <see cref="AttributeFlagsValuesDTO"/>.</returns>
        public object GetExamples()
        {
            // The single value is the same system attribute name used in the other attribute
            // examples, so the samples describe one consistent attribute.
            return new AttributeFlagsValuesDTO
            {
                AttributeFlags = AttributeFlagsDTO.LONGNAME_ONLY,
                Values = new Collection<string>()
                {
                    "szLongName"
                }
            };
        }
    }
}
