/*
 * Authenticates otherwise unauthenticated requests as the process's own Windows identity when
 * anonymous access is configured. SendAsync does nothing if a principal is already authenticated
 * or the setting is off. Otherwise it builds a service context from the process identity and opens
 * a server connection with it. If that connection reports being logged in, it installs a role-less
 * principal on both the thread and the request and makes the context the current one. Every path
 * that does not throw forwards the request to the next handler.
 */
using System;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Configuration;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.WebAPI.Authentication
{
  public class AnonymousAccessAuthenticationHandler : AuthenticationHandler
  {
    public AnonymousAccessAuthenticationHandler(ILogging logger)
      : base(logger)
    {
    }

    protected override async Task<HttpResponseMessage> SendAsync(
      HttpRequestMessage request,
      CancellationToken cancellationToken)
    {
      // A request already authenticated by another handler or by the host is left untouched.
      if (request.GetRequestContext().Principal != null && request.GetRequestContext().Principal.Identity != null &&  request.GetRequestContext().Principal.Identity.IsAuthenticated)
        return await base.SendAsync(request, cancellationToken);
      if (!((IWebServiceConfiguration5) Global.WebAPIConfiguration).AnonymousAccess)
        return await base.SendAsync(request, cancellationToken);
      Logger.Write("Authentication (Anonymous): Try to use anonymous authentication", LogLevel.Trace);
      IAuthenticationContext anonymousAccessContext = this.GetAnonymousAccessContext();
      switch (anonymousAccessContext)
      {
        // Null means the process identity could not be read, so the request continues
        // unauthenticated.
        case null:
          return await base.SendAsync(request, cancellationToken);
        default:
          try
          {
            // When the connection is obtained but not logged in, IsAuthenticated stays false and
            // the request passes on without a principal.
            if (((Prinemex.WebService.Connection.Impl.Connection) PrinemexConnectionManager.GetPrinemexConnection((IAuthenticationContext) anonymousAccessContext)).LoggedIn)
              anonymousAccessContext.IsAuthenticated = true;
          }
          catch (Exception ex)
          {
            Logger.Write("Authentication (Anonymous): Failed", LogLevel.Debug);
            Logger.WriteError(ex);
            // A license shortage surfaces as an exception rather than as a plain unauthorized
            // result.
            if (ex.HResult == HResultConstants.MAX_LICENSES_REACHED)
              throw new MaxLicensesReachedException();
            this.UnauthorizeRequest(request, anonymousAccessContext);
            return await base.SendAsync(request, cancellationToken);
          }
          if (anonymousAccessContext.IsAuthenticated)
          {
            // Roles are null, so role checks against this principal find none.
            IPrincipal genericPrincipal = (IPrincipal) new GenericPrincipal((IIdentity) WindowsIdentity.GetCurrent(), (string[]) null);
            System.Threading.Thread.CurrentPrincipal = genericPrincipal;
            request.GetRequestContext().Principal = genericPrincipal;
            AuthenticationContext.Current = anonymousAccessContext;
            Logger.Write("Authentication (Anonymous): Succeeded", LogLevel.Debug);
            break;
          }
          break;
      }
      return await base.SendAsync(request, cancellationToken);
    }

    private IAuthenticationContext GetAnonymousAccessContext()
    {
      WindowsIdentity current = WindowsIdentity.GetCurrent();
      if (current == null)
      {
        string message = "AnonymousAccessAuthenticationHandler.GetAnonymousAccessContext(): The process identity can not be fetched.";
        Logger.Write(message, LogLevel.Error);
        return (IAuthenticationContext) null;
      }
      IAuthenticationContext authenticationContext = (IAuthenticationContext) new AuthenticationContext()
      {
        IsServiceContext = true,
        AuthenticationMode = EAuthenticationModes.Anonymous
      };
      // Both the login name and the server come from process-wide values, so every anonymous
      // request gets the same credentials.
      authenticationContext.LoginCredentials.Name = current.Name;
      authenticationContext.LoginCredentials.WMServer = ServiceContext.PrinemexServer;
      authenticationContext.PrinemexServer = ServiceContext.PrinemexServer;
      return authenticationContext;
    }
  }
}
