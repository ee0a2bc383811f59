// Stands in for System.Web.Http.Cors.EnableCorsAttribute of Microsoft.AspNet.WebApi.Cors, which no registry here serves.
// Used as the default policy given to HttpConfiguration.EnableCors.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace System.Web.Http.Cors
{
    /// <summary>A CORS policy given as comma-separated lists, "*" meaning any.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class EnableCorsAttribute : Attribute, ICorsPolicyProvider
    {
        /// <summary>Allows <paramref name="origins"/>, request <paramref name="headers"/> and <paramref name="methods"/>.</summary>
        public EnableCorsAttribute(string origins, string headers, string methods)
            : this(origins, headers, methods, null)
        {
        }

        /// <summary>As above, and exposes <paramref name="exposedHeaders"/> to the caller's script.</summary>
        public EnableCorsAttribute(string origins, string headers, string methods, string exposedHeaders)
        {
            if (string.IsNullOrWhiteSpace(origins))
            {
                throw new ArgumentException("At least one origin is required.", nameof(origins));
            }

            Origins = origins;
            Headers = headers;
            Methods = methods;
            ExposedHeaders = exposedHeaders;
        }

        public string Origins { get; private set; }
        public string Headers { get; private set; }
        public string Methods { get; private set; }
        public string ExposedHeaders { get; private set; }

        /// <summary>Whether cookies and authorization may be sent (Access-Control-Allow-Credentials).</summary>
        public bool SupportsCredentials { get; set; }

        /// <summary>How long (seconds) a preflight answer may be cached; negative for not said.</summary>
        public long PreflightMaxAge { get; set; } = -1;

        /// <inheritdoc />
        public Task<CorsPolicy> GetCorsPolicyAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var policy = new CorsPolicy
            {
                SupportsCredentials = SupportsCredentials,
                PreflightMaxAge = PreflightMaxAge >= 0 ? PreflightMaxAge : (long?)null,
            };

            policy.AllowAnyOrigin = Fill(policy.Origins, Origins);
            policy.AllowAnyHeader = Fill(policy.Headers, Headers);
            policy.AllowAnyMethod = Fill(policy.Methods, Methods);
            Fill(policy.ExposedHeaders, ExposedHeaders);

            return Task.FromResult(policy);
        }

        /// <summary>Adds the comma-separated values to <paramref name="target"/>; true if one of them is "*".</summary>
        private static bool Fill(IList<string> target, string values)
        {
            if (string.IsNullOrWhiteSpace(values))
            {
                return false;
            }

            var items = values.Split(',').Select(v => v.Trim()).Where(v => v.Length > 0).ToList();
            if (items.Contains("*"))
            {
                return true;
            }

            foreach (var item in items)
            {
                target.Add(item);
            }
            return false;
        }
    }
}
