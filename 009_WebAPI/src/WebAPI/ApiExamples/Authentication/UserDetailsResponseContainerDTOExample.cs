using Prinemex.WebService.Authentication.DTO;
using Prinemex.WebService.Errors.DTO;

namespace Prinemex.WebService.WebAPI.ApiExamples.Authentication
{
    /// <summary>
    /// Example for <see cref="UserDetailsResponseContainerDTO"/>.
    /// </summary>
    public class UserDetailsResponseContainerDTOExample : Swashbuckle.Examples.IExamplesProvider
    {
        /// <summary>
        /// Returns the examples for the <see cref="UserDetailsResponseContainerDTO"/>.
        /// </summary>
        /// <returns>The examples for the <see cref="UserDetailsResponseContainerDTO"/>.</returns>
        public object GetExamples()
        {
            // Error is null here, not an empty ErrorResponseDTO as in the other examples, so this
            // success sample shows no error object.
            return new UserDetailsResponseContainerDTO
            {
                UserID = 1000000,
                UserName = "prinemex",
                FullUserName = "prinemex main user",
                IsValidUser = true,
                Error = null,
                HasErrors = false
            };
        }
    }
}
