using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Hosting;
using Newtonsoft.Json;

namespace Prinemex.WebService.WebAPI.Common
{
    /// <summary>
    /// Utilities.
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// Timer for messuring aspp execution time.
        /// </summary>
        private static Dictionary<Guid, DateTime> messureTimers;

        /// <summary>
        /// Initializes static members of the <see cref="Utils"/> class.
        /// </summary>
        static Utils()
        {
            messureTimers = new Dictionary<Guid, DateTime>();
        }

        /// <summary>
        /// Starts a time tracking.
        /// </summary>
        /// <returns>The timer id guid.</returns>
        public static Guid StartTimer()
        {
            Guid timerId = Guid.NewGuid();
            // Each timer gets a fresh Guid key, so Add does not collide. The start time is local
            // time.
            messureTimers.Add(timerId, DateTime.Now);
            return timerId;
        }

        /// <summary>
        /// Returns the physical file path that corresponds to the specified virtual path on the Web server.
        /// </summary>
        /// <param name="virtualPath">The virtual path.</param>
        /// <returns>Returns the physical file path that corresponds to the specified virtual path on the Web server.</returns>
        public static string MapPath(string virtualPath)
        {
            // HostingEnvironment.MapPath needs no HttpContext, so this also works outside a
            // request.
            return HostingEnvironment.MapPath(virtualPath);
        }

        /// <summary>
        /// Tries to add a new header with a collection of values. Which will be merged if the header already exists..
        /// </summary>
        /// <param name="httpResponseHeaders">The http response headers.</param>
        /// <param name="headerName">The headers name.</param>
        /// <param name="headerValues">The headers values.</param>
        public static void TryAddHeaderValue(this HttpResponseHeaders httpResponseHeaders, string headerName, IEnumerable<string> headerValues)
        {
            // Null headers or values and a null or empty name are rejected before anything is
            // changed.
            if (httpResponseHeaders == null)
            {
                throw new ArgumentNullException("httpResponseHeaders");
            }

            if (string.IsNullOrEmpty(headerName))
            {
                throw new ArgumentException("The header name is null or empty.", "headerName");
            }

            if (headerValues == null)
            {
                throw new ArgumentNullException("headerValues");
            }

            // The header is removed and added again with the merged set. Add alone would append
            // the values again. Existing values come first and duplicates are dropped: {a,b}
            // merged with {b,c} gives {a,b,c}.
            if (httpResponseHeaders.Contains(headerName))
            {
                IEnumerable<string> existingHeaderValues = httpResponseHeaders.GetValues(headerName);
                httpResponseHeaders.Remove(headerName);
                httpResponseHeaders.Add(headerName, existingHeaderValues.Union(headerValues).Distinct());
            }
            else
            {
                httpResponseHeaders.Add(headerName, headerValues);
            }
        }
    }
}
