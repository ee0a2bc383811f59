<%@ Application Language="C#" %>
<script runat="server">
  // The WCF site's start: builds the container and the configuration that the .svc host factory uses.
  protected void Application_Start(object sender, EventArgs e)
  {
    Prinemex.WebService.WCF.Hosting.IIS.ServiceInitialization.Initialize();
  }

  // Basic authentication as IIS does it for the site: a service call (POST) without credentials is answered with
  // a challenge, and the client sends the caller's user name and password again (HTTP Basic). The credentials are
  // checked by the host's user name validator (AuthenticationCallContextInitializer), since Mono's WCF carries no
  // user name credentials to it (README).
  protected void Application_AuthenticateRequest(object sender, EventArgs e)
  {
    if (Request.HttpMethod == "POST" && string.IsNullOrEmpty(Request.Headers["Authorization"]))
    {
      Response.StatusCode = 401;
      Response.AddHeader("WWW-Authenticate", "Basic realm=\"Prinemex\"");
      CompleteRequest();
    }
  }
</script>
