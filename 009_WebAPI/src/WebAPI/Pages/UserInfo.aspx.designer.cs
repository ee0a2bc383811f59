namespace Prinemex.WebService.WebAPI
{


   public partial class UserInfo
   {

      protected global::System.Web.UI.HtmlControls.HtmlForm form1;

      protected global::System.Web.UI.WebControls.Label iisAuthenticatedIdentityLabel;

      protected global::System.Web.UI.WebControls.Label windowsIdentityLabel;
   }
}
