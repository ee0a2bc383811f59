/*
 * Replaces the default unauthorized response of Web API authorization with a 401 that advertises
 * which authentication schemes the service accepts. HandleUnauthorizedRequest delegates to
 * CreateChallengeResponse, which adds one WWW-Authenticate header for each enabled mode taken from
 * ServiceContext.AuthenticationModes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http.Controllers;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WebAPI;

namespace Prinemex.WebService.WebAPI.Authentication
{
  public class WebAPIAuthorizeAttribute : System.Web.Http.AuthorizeAttribute
  {
    /// <summary>
    /// Does not call the base implementation, so the response set here is the only one the action
    /// context gets.
    /// </summary>
    protected override void HandleUnauthorizedRequest(HttpActionContext actionContext)
    {
      if (Global.Logger != null)
        Global.Logger.Write("The request could not be authorized, therefore create the challenge response.", LogLevel.Debug);
      actionContext.Response = this.CreateChallengeResponse(actionContext);
    }

    private HttpResponseMessage CreateChallengeResponse(HttpActionContext actionContext)
    {
      if (actionContext == null)
        throw new ArgumentNullException(nameof (actionContext));
      // An existing response is kept; if it is not a 401, for example a 403 set earlier, it is
      // returned unchanged with no challenge headers.
      HttpResponseMessage response = actionContext.Response ?? actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized);
      if (response.StatusCode != HttpStatusCode.Unauthorized)
        return response;
      IEnumerable<AuthenticationHeaderValue> possibleAuthenticationHeaders = this.GetPossibleAuthenticationHeaders();
      if (possibleAuthenticationHeaders != null)
      {
        using (IEnumerator<AuthenticationHeaderValue> enumerator = possibleAuthenticationHeaders.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            AuthenticationHeaderValue authHeader = enumerator.Current;
            // A scheme already present on the response is not added a second time.
            if (!response.Headers.WwwAuthenticate.Any<AuthenticationHeaderValue>((Func<AuthenticationHeaderValue, bool>) (headerValue => headerValue.Scheme == authHeader.Scheme)))
              response.Headers.WwwAuthenticate.Add(authHeader);
          }
        }
      }
      return response;
    }

    /// <summary>
    /// Only the Basic and JsonWebToken flags produce challenges. With both set the list is Basic
    /// then Bearer, and with neither it is empty, which leaves a bare 401.
    /// </summary>
    private IEnumerable<AuthenticationHeaderValue> GetPossibleAuthenticationHeaders()
    {
      System.Collections.Generic.List<AuthenticationHeaderValue> possibleAuthenticationHeaders = new List<AuthenticationHeaderValue>();
      if (ServiceContext.AuthenticationModes.HasFlag((Enum) EAuthenticationModes.Basic))
        possibleAuthenticationHeaders.Add(new AuthenticationHeaderValue("Basic"));
      if (ServiceContext.AuthenticationModes.HasFlag((Enum) EAuthenticationModes.JsonWebToken))
        possibleAuthenticationHeaders.Add(new AuthenticationHeaderValue("Bearer"));
      return (IEnumerable<AuthenticationHeaderValue>) possibleAuthenticationHeaders;
    }
  }
}
