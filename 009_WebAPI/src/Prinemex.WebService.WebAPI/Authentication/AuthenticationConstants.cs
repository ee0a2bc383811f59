/*
 * Defines one string constant used as a request key.
 */
namespace Prinemex.WebService.WebAPI.Authentication
{
  public class AuthenticationConstants
  {
    public const string AUTHENTICATION_CONTEXT_REQUEST_KEY = "##authContext##";
  }
}
