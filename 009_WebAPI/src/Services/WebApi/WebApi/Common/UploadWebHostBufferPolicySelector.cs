using System.Net.Http;
using System.Web;
using System.Web.Http.WebHost;

namespace Prinemex.WebService.WebAPI.Common
{
    /// <summary>
    /// Disables buffering for uploads. Otherwise files would be cached to temp.
    /// </summary>
    public class UploadWebHostBufferPolicySelector : WebHostBufferPolicySelector
    {
        /// <summary>
        /// Disables output buffering.
        /// </summary>
        /// <example>http://stackoverflow.com/questions/11869182/iis-removes-content-length-header-with-stream-model-for-bigger-files-and-adds</example>
        /// <param name="response">The http response.</param>
        /// <returns>Buffering boolean.</returns>
        public override bool UseBufferedOutputStream(HttpResponseMessage response)
        {
            return base.UseBufferedOutputStream(response);
        }

        /// <summary>
        /// Disables buffering for uploads.
        /// </summary>
        /// <example>http://stackoverflow.com/questions/22956882/webapi-input-stream-max-length/22981325#22981325</example>
        /// <param name="hostContext">The httpcontext.</param>
        /// <returns>Buffering boolean.</returns>
        public override bool UseBufferedInputStream(object hostContext)
        {
            HttpContextBase context = hostContext as HttpContextBase;

            if (context != null)
            {
                // Controller and action names come from the ASP.NET route values and are compared
                // case-insensitively.
                var routeData = context.Request.RequestContext.RouteData;

                var controller = routeData.Values["controller"];
                var action = routeData.Values["action"];
 
                if (controller != null && action != null)
                {
                    // Only Documents/Upload is read unbuffered, and only when not on Mono. On Mono
                    // this returns true and the body stays buffered.
                    if (controller.ToString().ToLower() == "documents" && action.ToString().ToLower() == "upload")
                    {
                        // Do no buffer uploads (on IIS; Mono's ASP.NET has buffered the body already and refuses a bufferless read)
                        return System.Type.GetType("Mono.Runtime") != null;
                    }
                }
            }

            // All other requests are buffered, as are hosts whose context is not an
            // HttpContextBase.
            return true;
        }
    }
}
