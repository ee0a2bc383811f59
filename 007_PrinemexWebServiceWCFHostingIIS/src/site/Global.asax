<%@ Application Language="C#" %>
<script runat="server">
  // The WCF site's start: builds the container and the configuration that the .svc host factory uses.
  protected void Application_Start(object sender, EventArgs e)
  {
    Prinemex.WebService.WCF.Hosting.IIS.ServiceInitialization.Initialize();
  }
</script>
