// Stands in for the CORS policy of Microsoft.AspNet.WebApi.Cors / Microsoft.AspNet.Cors (System.Web.Http.Cors),
// which no registry here serves: which origins, request headers and methods a cross-origin request may use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Web.Http.Cors
{
    /// <summary>A CORS policy. An "allow any" flag wins over its list.</summary>
    public class CorsPolicy
    {
        /// <summary>Creates a policy that allows nothing.</summary>
        public CorsPolicy()
        {
            Origins = new List<string>();
            Headers = new List<string>();
            Methods = new List<string>();
            ExposedHeaders = new List<string>();
        }

        public bool AllowAnyOrigin { get; set; }
        public bool AllowAnyHeader { get; set; }
        public bool AllowAnyMethod { get; set; }
        public IList<string> Origins { get; private set; }
        public IList<string> Headers { get; private set; }
        public IList<string> Methods { get; private set; }
        public IList<string> ExposedHeaders { get; private set; }
        public bool SupportsCredentials { get; set; }
        public long? PreflightMaxAge { get; set; }

        /// <summary>Whether a request from <paramref name="origin"/> is allowed.</summary>
        public bool IsOriginAllowed(string origin)
        {
            return AllowAnyOrigin
                || Origins.Any(o => string.Equals(o.TrimEnd('/'), origin.TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Whether <paramref name="method"/> may be used.</summary>
        public bool IsMethodAllowed(string method)
        {
            return AllowAnyMethod || Methods.Contains(method, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Whether every one of <paramref name="headers"/> may be sent.</summary>
        public bool AreHeadersAllowed(IEnumerable<string> headers)
        {
            return AllowAnyHeader || headers.All(h => Headers.Contains(h, StringComparer.OrdinalIgnoreCase));
        }
    }
}
