/*
 * Translates an authentication exception into an HTTP status and a matching message by checking
 * its HResult against the same codes in the same order.
 */
using System;
using System.Net;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.WebAPI.Authentication
{
  public class AuthenticationHelper
  {
    /// <summary>
    /// Null gives 200 and an empty message, a license limit gives 403, and unknown credentials give
    /// 401. The specific HResult below gives 503, and anything else gives 500 with the exception's
    /// own message.
    /// </summary>
    public static HttpStatusCode GetHttpStatusErrorCode(Exception exception)
    {
      if (exception == null)
        return HttpStatusCode.OK;
      if (exception.HResult == HResultConstants.MAX_LICENSES_REACHED)
        return HttpStatusCode.Forbidden;
      if (exception.HResult == HResultConstants.UNKNOWN_USERNAME_OR_PASSWORD)
        return HttpStatusCode.Unauthorized;
      return exception.HResult == -2147215992 ? HttpStatusCode.ServiceUnavailable : HttpStatusCode.InternalServerError;
    }

    public static string GetAuthenticationErrorMessage(Exception exception)
    {
      if (exception == null)
        return string.Empty;
      if (exception.HResult == HResultConstants.MAX_LICENSES_REACHED)
        return string.Format("Connection failed: Maximum number of licenses reached.");
      if (exception.HResult == HResultConstants.UNKNOWN_USERNAME_OR_PASSWORD)
        return string.Format("Connection failed: Invalid user.");
      return exception.HResult == -2147215992 ? string.Format("Connection to the server failed.") : exception.Message;
    }
  }
}
