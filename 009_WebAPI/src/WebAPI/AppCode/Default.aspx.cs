/*
 * Serves the service's landing page. A request is refused with 403 unless the EnableDefaultPage
 * app setting parses as true. Otherwise the page shows the service version and either a Swagger
 * link or a note on why the link is hidden.
 */
using System;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Prinemex.WebService.WebAPI.SwaggerContent;

namespace Prinemex.WebService.WebAPI {
    public partial class Default : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {

            if (!this.IsDefaultPageEnabled()) {
                Response.StatusCode = (int)System.Net.HttpStatusCode.Forbidden;
                Response.Flush();
                // Response.End stops page processing, so the version text and Swagger checks below
                // never run for a refused request.
                Response.End();
            }

            ServiceDescription.InnerText = String.Format("Version {0}", Prinemex.WebService.WebAPI.Global.ServiceVersion);
            TryEnableSwaggerLink();
        }

        private void TryEnableSwaggerLink() {
            if (!SwaggerUtils.IsSwaggerKeyInstalled()) {
                SwaggerState.InnerText = "Please install the prinemex Webservice SDK.";
                return;
            }

            if (SwaggerUtils.IsSwaggerEnabled()) {
                SwaggerLink.Visible = true;
            }
            else {
                SwaggerState.InnerText = "Swagger is not enabled.";
            }
        }

        private bool IsDefaultPageEnabled() {
            string configValue = WebConfigurationManager.AppSettings["EnableDefaultPage"];
            if (configValue == null) { return false; }

            bool result;
            // A missing key, or text that isn't a boolean such as "yes", counts as disabled; both
            // "True" and "true" enable the page.
            return Boolean.TryParse(configValue, out result) && result;
        }
    }
}
