namespace Prinemex.WebService.WebAPI {
    public partial class Default {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ServiceDescription;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell SwaggerState;

        protected global::System.Web.UI.WebControls.HyperLink SwaggerLink;
    }
}
