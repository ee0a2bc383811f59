using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Prinemex.WebService.WebAPI.Authentication.FilterAttributes
{

    /// <summary>
    /// A filter attribute, that requires HTTPS for the request
    /// </summary>
    public class RequireHttpsAttribute : AuthorizationFilterAttribute
    {

        #region Public

        /// <summary>
        /// Checks if the request is secured using hTTPS
        /// </summary>
        /// <param name="actionContext">The action context of the request</param>
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            // Setting Response short-circuits the pipeline, so the action never runs for plain
            // HTTP. Only HTTPS requests reach the base filter.
            if (actionContext.Request.RequestUri.Scheme != System.Uri.UriSchemeHttps)
            {
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.Forbidden)
                {
                    ReasonPhrase = "HTTPS Required"
                };
            }
            else
            {
                base.OnAuthorization(actionContext);
            }
        }

        #endregion

    }
}
