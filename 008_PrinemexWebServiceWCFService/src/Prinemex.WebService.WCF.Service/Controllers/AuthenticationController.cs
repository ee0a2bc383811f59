/*
 * Exposes authentication operations over WCF: user validation, user details, logout, and JWT token
 * issue and validation. Each is forwarded to an injected inner authentication implementation, and
 * results come back exactly as that layer produced them. For the two async operations, that means
 * the inner task is returned unawaited. Only Logout adds logic of its own, choosing between the
 * context the caller supplies and the one held on the base controller.
 */
namespace Prinemex.WebService.WCF.Service.Controllers
{
  using System.Threading.Tasks;

  using Prinemex.WebService.Authentication;
  using Prinemex.WebService.Authentication.DTO;
  using Prinemex.WebService.Authentication.DTO.Impl;
  using Prinemex.WebService.Authentication.JwtAuthentication;
  using Prinemex.WebService.DTO.Authentication.JwtAuthentication;
  using Prinemex.WebService.Response.DTO;

  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public class AuthenticationController : BaseController, WCF.Contracts.Authentication.IAuthenticationControllerDTO, IAuthenticationControllerDTO
  {
    private readonly IAuthenticationControllerDTO _authenticationControllerDTO;

    public AuthenticationController(IAuthenticationControllerDTO authenticationControllerDTO)
    {
      // No null check is made here, so a missing dependency only shows up as a
      // NullReferenceException when an operation is first called.
      _authenticationControllerDTO = authenticationControllerDTO;
    }

    #region Methods
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public UserDetailsResponseContainerDTO IsValidUser()
    {
      return _authenticationControllerDTO.IsValidUser();
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public UserDetailsResponseContainerDTO GetUserDetails(UserIdentityDTO identity)
    {
      return _authenticationControllerDTO.GetUserDetails(identity);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public ResponseContainerDTO Logout(IAuthenticationContext authenticationContext)
    {
      // A null argument falls back to the AuthenticationContext property inherited from
      // BaseController, so the context already attached to this per-call instance is logged out
      // instead.
      if (authenticationContext == null)
      {
        return _authenticationControllerDTO.Logout(AuthenticationContext);
      }

      return _authenticationControllerDTO.Logout(authenticationContext);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Task<JwtResponseContainerDTO> GetAuthenticationTokenAsync(ITokenParameters tokenParameters)
    {
      return _authenticationControllerDTO.GetAuthenticationTokenAsync(tokenParameters);
    }

    public Task<JwtValidationResponseContainerDTO> ValidateTokenAsync(ITokenParameters tokenParameters, string token)
    {
      return _authenticationControllerDTO.ValidateTokenAsync(tokenParameters, token);
    }

    #endregion
  }
}
