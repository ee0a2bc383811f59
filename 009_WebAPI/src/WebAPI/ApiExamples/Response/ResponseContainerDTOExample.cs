using Prinemex.WebService.Errors.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.WebAPI.ApiExamples.Response
{
    /// <summary>
    /// Example for <see cref="ResponseContainerDTO"/>.
    /// </summary>
    public class ResponseContainerDTOExample : Swashbuckle.Examples.IExamplesProvider
    {
        /// <summary>
        /// Returns the examples for the <see cref="ResponseContainerDTO"/>.
        /// </summary>
        /// <returns>The examples for the <see cref="ResponseContainerDTO"/>.</returns>
        public object GetExamples()
        {
            // Success shape only: an empty error object with HasErrors false, matching the success
            // fields used in the other examples.
            return new ResponseContainerDTO()
            {
                Error = new ErrorResponseDTO(),
                HasErrors = false,
            };
        }
    }
}
