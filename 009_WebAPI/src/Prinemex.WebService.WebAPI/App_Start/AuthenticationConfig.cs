/*
 * Assembles the authentication message handlers: it resolves the JWT authentication service from
 * the shared Unity container and returns five handlers in a fixed array order, each built with the
 * global logger.
 */
using Unity;
using Unity.Resolution;
using System.Net.Http;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.WebAPI.Authentication.JwtAuthentication;

namespace Prinemex.WebService.WebAPI.Authentication
{
  public static class AuthenticationConfig
  {
    public static DelegatingHandler[] GetAuthenticationHandlers()
    {
      IJwtAuthenticationService service = Global.Container.Resolve<IJwtAuthenticationService>(new ResolverOverride[0]);
      JwtAuthenticationHandler authenticationHandler = new JwtAuthenticationHandler(Global.Logger, service);
      // The array keeps the order listed; only the JWT handler takes the resolved service, and the
      // others need just the logger.
      return new DelegatingHandler[5]
      {
        (DelegatingHandler) new AnonymousAccessAuthenticationHandler(Global.Logger),
        (DelegatingHandler) new WebAPI.Authentication.BasicAuthentication.AccessTokenAuthenticationHandler(Global.Logger),
        (DelegatingHandler) new WindowsAuthenticationHandler(Global.Logger),
        (DelegatingHandler) authenticationHandler,
        (DelegatingHandler) new WebAPI.Authentication.BasicAuthentication.BasicAuthenticationHandler(Global.Logger)
      };
    }
  }
}
