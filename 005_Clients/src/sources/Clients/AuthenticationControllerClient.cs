using System.ServiceModel;
using System.Threading.Tasks;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.DTO;
using Prinemex.WebService.Authentication.DTO.Impl;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.DTO.Authentication.JwtAuthentication;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.WCF.Contracts;

namespace Prinemex.WebService.WCF.Clients.Authentication
{
	/// <summary>
	/// The controller client for client/server communication regarding the management of authentications.
	/// </summary>
	public class AuthenticationControllerClient
		: ClientBase<Contracts.Authentication.IAuthenticationControllerDTO>, 
		Contracts.Authentication.IAuthenticationControllerDTO, 
		IAuthenticationControllerDTO
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="AuthenticationControllerClient"/> class.
		/// </summary>
		/// <param name="endpointSettings">The endpoint settings.</param>
		public AuthenticationControllerClient
		(
			ServiceEndpointSettings endpointSettings
		) 
			: base
			(
				endpointSettings.EndpointBinding,
				endpointSettings.EndpointAddress
			)
		{
			// Mono passes the contract's known types to the serializer only this way (KnownTypesSerializerOperationBehavior)
			KnownTypesSerializerOperationBehavior.ApplyTo(this.Endpoint.Contract);
		}

		// Implementation of Prinemex.WebService.Authentication.DTO.Impl.IAuthenticationControllerDTO

			/// <summary>
			/// Authenticates the current user regarding the authentication type.
			/// </summary>
			/// <remarks>An authentication type (set in the configuration) is required.</remarks>
			/// <returns>Returns success or failure and basic details of the user (Name and sid properties) only in the case of success.</returns>
		public UserDetailsResponseContainerDTO IsValidUser()
		{
			// Cast to the DTO.Impl interface like every call in this client. An
			// InvalidCastException means the channel proxy does not also implement that interface.
			return ( ( IAuthenticationControllerDTO ) this.Channel ).IsValidUser();
		}

			/// <summary>
			/// Returns the details of an identified user.
			/// </summary>
			/// <remarks>The Name and sid properties of the user are specified in the parameter.</remarks>
			/// <param name="identity">User identification parameter (Name and sid).</param>
			/// <returns>Details of the identified user only in the case of success.</returns>
		public UserDetailsResponseContainerDTO GetUserDetails
		(
			UserIdentityDTO identity
		)
		{
			// The identity is serialized as given. No local check of Name or sid is made before
			// sending.
			return ( ( IAuthenticationControllerDTO ) this.Channel ).GetUserDetails
			(
				identity
			);
		}

			/// <summary>
			/// Logs out of the system regarding the authentication context.
			/// </summary>
			/// <remarks>An authentication context (set for calls within a service application) is required.</remarks>
			/// <param name="authenticationContext">Authentication context.</param>
			/// <returns>Returns success or failure and the details of a user that was logged out (Session ID) only in the case of success.</returns>
		public ResponseContainerDTO Logout
		(
			IAuthenticationContext authenticationContext
		)
		{
			// The context is typed as an interface, so its runtime type must be among the
			// contract's known types to be serialized. The ApplyTo call in the constructor
			// supplies them.
			return ( ( IAuthenticationControllerDTO ) this.Channel ).Logout
			(
				authenticationContext
			);
		}

			/// <summary>
			/// Return the Jwt Authentication Token by the specified parameters.
			/// </summary>
			/// <remarks>The UserName and Password properties must not be empty.</remarks>
			/// <param name="tokenParameters">Parameters for the <a href="http://openid.net/connect/">OpenID connect service</a>.</param>
			/// <returns>Authentication-Token.</returns>
		public Task<JwtResponseContainerDTO> GetAuthenticationTokenAsync
		(
			ITokenParameters tokenParameters
		)
		{
			// The task is returned without await. An exception thrown while starting the call
			// therefore reaches the caller directly rather than through the task.
			return ( ( IAuthenticationControllerDTO ) this.Channel ).GetAuthenticationTokenAsync
			(
				tokenParameters
			);
		}

			/// <summary>
			/// Validates the Jwt Authentication Token by parameter and Jwt token.
			/// </summary>
			/// <param name="tokenParameters">Parameters for the Open ID service.</param>
			/// <param name="token">The Jwt token.</param>
			/// <returns>Token valid.</returns>
		public Task<JwtValidationResponseContainerDTO> ValidateTokenAsync
		(
			ITokenParameters tokenParameters, 
			string token
		)
		{
			// The token string is not checked here, so null or empty is sent as given. The task is
			// passed through unawaited, as with GetAuthenticationTokenAsync.
			return ( ( IAuthenticationControllerDTO ) this.Channel ).ValidateTokenAsync
			(
				tokenParameters, 
				token
			);
		}

	}

	/// <summary>
	/// Has no members. It sits in its own namespace, so the name repeated across the client files
	/// never conflicts.
	/// </summary>
	internal class NamespaceDoc
	{
	}

}
