// Stands in for System.Web.Http.CorsHttpConfigurationExtensions.EnableCors of Microsoft.AspNet.WebApi.Cors, which no
// registry here serves: turns CORS on for every request with the given default policy.
using System.Web.Http.Cors;

namespace System.Web.Http
{
    /// <summary>Turns CORS on for a Web API configuration.</summary>
    public static class CorsHttpConfigurationExtensions
    {
        /// <summary>
        /// Puts a <see cref="CorsMessageHandler"/> with <paramref name="defaultPolicyProvider"/> first in the message
        /// handlers, so that it answers preflight requests and sees every response.
        /// </summary>
        public static void EnableCors(this HttpConfiguration httpConfiguration, ICorsPolicyProvider defaultPolicyProvider)
        {
            if (httpConfiguration == null)
            {
                throw new ArgumentNullException(nameof(httpConfiguration));
            }

            httpConfiguration.MessageHandlers.Insert(0, new CorsMessageHandler(defaultPolicyProvider));
        }
    }
}
