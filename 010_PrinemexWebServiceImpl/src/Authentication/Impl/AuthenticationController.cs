/*
 * Exposes user lookups, logout and JWT token operations, each returning a response container. The
 * two user lookups read the same four attributes from a server user object through a connection
 * from PrinemexConnectionManager and copy them into a UserDetailsResponseContainer2. Lookup
 * failures are logged and reported in the container's Error rather than thrown. Logout hands the
 * authentication context to the connection manager, and both token methods forward to the injected
 * IJwtAuthenticationService.
 */
using System.Threading.Tasks;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Context;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Impl.Authentication.JwtAuthentication;

namespace Prinemex.WebService.Authentication.Impl
{
  public class AuthenticationController : BaseController, IAuthenticationController
  {
    /// <summary>
    /// Set once in the constructor; both token methods call through it.
    /// </summary>
    private IJwtAuthenticationService jwtAuthenticationService;

    /// <summary>Initializes a new instance of the <see cref="AuthenticationController" /> class.</summary>
    public AuthenticationController(IJwtAuthenticationService jwtAuthenticationService)
    {
      this.jwtAuthenticationService = jwtAuthenticationService;
    }


    #region IAuthenticationController Members

    /// <summary>
    /// Reports on the user that the current request connection's session belongs to. When the
    /// connection, its session or the session user is null, the container is returned untouched, so
    /// IsValidUser keeps its default of false.
    /// </summary>
    public IUserDetailsResponseContainer IsValidUser()
    {
      var returnContainer = new UserDetailsResponseContainer2();
      var connection = Connection.Impl.PrinemexConnectionManager.GetPrinemexConnection();

      if (connection != null && connection.WMSession != null && connection.WMSession.aUser != null)
      {
        try
        {
          // Requests all four attributes in one call; the index arguments 0 to 3 below rely on the
          // result array following this name order.
          var values =
            connection.WMSession.aUser.GetValues(new object[] { "dwUserID", "szNTDomain", "szUserName", "szUserFullName" })
            as System.Array;

          if (values != null)
          {
            // Each index matches a position in the name list above; the third argument is passed
            // as the default for that entry.
            returnContainer.UserID = ArrayHelper.TryGetArrayValue<long>(ref values, 0, 0);
            returnContainer.Domain = ArrayHelper.TryGetArrayValue<string>(ref values, 1, string.Empty);
            returnContainer.UserName = ArrayHelper.TryGetArrayValue<string>(ref values, 2, "unknown user");
            returnContainer.FullUserName = ArrayHelper.TryGetArrayValue<string>(ref values, 3, "unknown user");
            // A user counts as valid only when a non-empty user name was obtained.
            returnContainer.IsValidUser = !string.IsNullOrEmpty(returnContainer.UserName);
          }
        }
        catch (System.Exception ex)
        {
          // Any failure while reading attributes becomes a WNDError with code -1, and the user
          // fields are reset so partly filled values are not returned.
          Logging.Impl.GlobalLog.Logger.Write("Can not get user details: " + ex.Message, Logging.LogLevel.ERROR);
          returnContainer.Error = new Error("Can not get user details", -1,
                                         ErrorType.WNDError);
          returnContainer.IsValidUser = false;
          returnContainer.UserID = 0;
          returnContainer.UserName = string.Empty;
          returnContainer.FullUserName = string.Empty;
        }
      }
      return returnContainer;
    }

    /// <summary>
    /// Looks up a named user rather than the session's own user. The lookup runs only when the
    /// session reports it is logged in; otherwise the empty container is returned with IsValidUser
    /// false.
    /// </summary>
    public IUserDetailsResponseContainer GetUserDetails(IUserIdentity identity)
    {
      var returnContainer = new UserDetailsResponseContainer2();

      using (Connection.Impl.PrinemexConnection connection = Connection.Impl.PrinemexConnectionManager.GetPrinemexConnection())
      {
        if (connection != null && connection.WMSession != null &&
            connection.WMSession.aLoggedin)
        {
          string userName = identity.Name;

          if (!string.IsNullOrEmpty(identity.Domain))
          {
            userName = identity.Domain + "\\" + userName;
          }

          try
          {
            var user = connection.WMSession.GetWMObjectByName(
                          PRINEMEXLib.WMEntity.WM_ENTITY_USER, userName);

            // A null result leaves the container empty, with IsValidUser false and no error set.
            if (user != null)
            {
              var values =
                user.GetValues(new object[] { "dwUserID", "szNTDomain", "szUserName", "szUserFullName" }) as System.Array;

              if (values != null)
              {
                returnContainer.UserID = ArrayHelper.TryGetArrayValue<long>(ref values, 0, 0);
                returnContainer.Domain = ArrayHelper.TryGetArrayValue<string>(ref values, 1, string.Empty);
                returnContainer.UserName = ArrayHelper.TryGetArrayValue<string>(ref values, 2, "unknown user");
                returnContainer.FullUserName = ArrayHelper.TryGetArrayValue<string>(ref values, 3, "unknown user");
                returnContainer.IsValidUser = !string.IsNullOrEmpty(returnContainer.UserName);
              }
            }
          }
          catch (System.Exception ex)
          {
            Logging.Impl.GlobalLog.Logger.Write(ex.Message);
            // Unlike the session-user lookup, this error is typed Unknown and names the requested
            // account, and Domain is cleared as well.
            returnContainer.Error = new Error(
              "Can not get user details for user: " + identity.Domain + "\\" + identity.Name,
              -1, ErrorType.Unknown);
            returnContainer.IsValidUser = false;
            returnContainer.UserID = 0;
            returnContainer.Domain = string.Empty;
            returnContainer.UserName = string.Empty;
            returnContainer.FullUserName = string.Empty;
          }
        }
      }
      return returnContainer;
    }

    /// <summary>
    /// Logouts the user of the given authentication context.
    /// </summary>
    /// <param name="authenticationContext">The authentication context.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException"></exception>
    public Response.IResponseContainer Logout(IAuthenticationContext authenticationContext)
    {
      if (authenticationContext == null)
      {
        throw new System.ArgumentNullException("authenticationContext");
      }

      // Do the logout of all connections belonging to the user.
      Connection.Impl.PrinemexConnectionManager.LogoutAllConnections(authenticationContext);

      return new Response.Impl.ResponseContainer();
    }
    #endregion

    /// <summary>
    /// Gets the authentication token for the specified login parameters.
    /// </summary>
    /// <param name="tokenParameters">The token parameters.</param>
    /// <returns></returns>
    public async Task<IJwtResponseContainer> GetAuthenticationTokenAsync(ITokenParameters tokenParameters)
    {
      var response = new JwtResponseContainer();

      var token = await jwtAuthenticationService.GetTokenAsync(tokenParameters);
      // A null or empty token is treated as failure: the container gets an error with code 0
      // instead of a token, and nothing is thrown.
      if (string.IsNullOrEmpty(token))
      {
        Logging.Impl.GlobalLog.Logger.Write("The token could not be created.", Logging.LogLevel.NOTICE);
        response.Error = new Error("The token could not be created.", 0, ErrorType.WNDError);
      }
      else
      {
        response.Token = token;
      }


      return response;
    }

    /// <summary>
    /// Forwards the token and its parameters to the JWT service and copies only the validity flag;
    /// a null result leaves IsValid unset.
    /// </summary>
    public async Task<IJwtValidationResponseContainer> ValidateTokenAsync(ITokenParameters tokenParameters, string token)
    {
      var response = new JwtValidationResponseContainer();

      var validationResult = await jwtAuthenticationService.ValidateTokenAsync(tokenParameters, token);
      if (validationResult != null)
      {
        response.IsValid = validationResult.IsValidToken;
      }

      return response;
    }
  }
}
