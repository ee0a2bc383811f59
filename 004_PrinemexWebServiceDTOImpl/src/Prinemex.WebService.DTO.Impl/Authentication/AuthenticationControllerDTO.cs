using System.Threading.Tasks;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.DTO.Authentication.JwtAuthentication;
using Prinemex.WebService.Mapping;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Authentication.DTO.Impl
{
	/// <summary>
	/// DTO implemenation of <see cref="IAuthenticationControllerDTO "/> that calls <see cref="IAuthenticationController"/> and takes care about item conversion (IWS model to DTO and vice versa).
	/// </summary>
	public class AuthenticationControllerDTO : IAuthenticationControllerDTO
	{
		/// <summary cref="IAuthenticationController"/>
		private readonly IAuthenticationController _authenticationController;

		/// <summary cref="IMappingManager"/>
		private readonly IMappingManager _mappingManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="AuthenticationControllerDTO"/> class.
		/// </summary>
		/// <param name="authenticationController">Defines the <see cref="IAuthenticationController"/>.</param>
		/// <param name="mappingManager">Defines the <see cref="IMappingManager"/> which handles mapping between IWS model and DTO.</param>
		public AuthenticationControllerDTO(IAuthenticationController authenticationController, IMappingManager mappingManager)
		{
			_authenticationController = authenticationController;
			_mappingManager = mappingManager;
		}

		/// <summary cref="IAuthenticationControllerDTO.IsValidUser"/>
		public UserDetailsResponseContainerDTO IsValidUser()
		{
			// The result is mapped into the same user details container that GetUserDetails
			// returns.
			var validUserResponse = _authenticationController.IsValidUser();

			return _mappingManager.Mapper.Map<UserDetailsResponseContainerDTO>(validUserResponse);
		}

		/// <summary cref="IAuthenticationControllerDTO.GetUserDetails"/>
		public UserDetailsResponseContainerDTO GetUserDetails(UserIdentityDTO identity)
		{
			// The incoming DTO is mapped to IUserIdentity because the controller takes model
			// types, not DTOs.
			var userIdentity = _mappingManager.Mapper.Map<IUserIdentity>(identity);
			var response = _authenticationController.GetUserDetails(userIdentity);

			return _mappingManager.Mapper.Map<UserDetailsResponseContainerDTO>(response);
		}

		/// <summary cref="IAuthenticationControllerDTO.Logout"/>
		public ResponseContainerDTO Logout(IAuthenticationContext authenticationContext)
		{
			// The authentication context goes to the controller as it is; only the response is
			// mapped.
			var response = _authenticationController.Logout(authenticationContext);
			return _mappingManager.Mapper.Map<ResponseContainerDTO>(response);
		}

		/// <summary cref="IAuthenticationControllerDTO.GetAuthenticationTokenAsync"/>
		public async Task<JwtResponseContainerDTO> GetAuthenticationTokenAsync(ITokenParameters tokenParameters)
		{
			// The controller task is awaited first, so the mapper receives its result and not the
			// Task.
			var response = await _authenticationController.GetAuthenticationTokenAsync(tokenParameters);
			return _mappingManager.Mapper.Map<JwtResponseContainerDTO>(response);
		}

		/// <summary cref="IAuthenticationControllerDTO.ValidateTokenAsync"/>
		public async Task<JwtValidationResponseContainerDTO> ValidateTokenAsync(ITokenParameters tokenParameters, string token)
		{
			// Token and parameters reach the controller unchanged; only the validation response is
			// mapped to a DTO.
			var response = await _authenticationController.ValidateTokenAsync(tokenParameters, token);
			return _mappingManager.Mapper.Map<JwtValidationResponseContainerDTO>(response);
		}
	}
}
