using System.ServiceModel;
using System.Threading.Tasks;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.DTO.Authentication.JwtAuthentication;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Authentication.DTO.Impl
{
	/// <summary>
	/// Interface containing the methods of the authentication controller DTO.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IAuthenticationControllerDTO
	{
		/// <summary>
		/// Logs out the user from prinemex.
		/// </summary>
		/// <param name="authenticationContext">Defines the authentication context of the current request.</param>
		/// <returns>Response container defining the logout result.</returns>
		[OperationContract(Name = "Logout")]
		ResponseContainerDTO Logout(IAuthenticationContext authenticationContext);

		/// <summary>
		/// Gets a value indicating whether authenticated user is valid or not.
		/// </summary>
		/// <returns>A value indicating whether authenticated user is valid or not in a user details response container.</returns>
		[OperationContract(Name = "IsValidUser")]
		UserDetailsResponseContainerDTO IsValidUser();

		/// <summary>
		/// Gets the user details of the specified user identity.
		/// </summary>
		/// <param name="identity">Defines the user identity to get details.</param>
		/// <returns>
		/// User details of the specified <paramref name="identity"/> in a user details response container.
		/// </returns>
		[OperationContract(Name = "GetUserDetails")]
		UserDetailsResponseContainerDTO GetUserDetails(UserIdentityDTO identity);

		/// <summary>
		/// Returns a JWT as string (without bearer).
		/// </summary>
		/// <param name="tokenParameters">Defines the parameters which are needed to create a token.</param>
		/// <returns>A JWT response container containing the prinemex JWT as string (without bearer).</returns>
		[OperationContract(Name = "GetAuthenticationTokenAsync")]
		Task<JwtResponseContainerDTO> GetAuthenticationTokenAsync(ITokenParameters tokenParameters);

		/// <summary>
		/// Returns a value indicating whether the specified token is still valid.
		/// </summary>
		/// <param name="tokenParameters">Defines the parameters which are needed to create/validate a token.</param>
		/// <param name="token">Defines the token to validate.</param>
		/// <returns>A JWT validation response container.</returns>
		[OperationContract(Name = "ValidateTokenAsync")]
		Task<JwtValidationResponseContainerDTO> ValidateTokenAsync(ITokenParameters tokenParameters, string token);
	}
}
