// Stands in for System.Web.Http.Cors.ICorsPolicyProvider of Microsoft.AspNet.WebApi.Cors, which no registry here serves.
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace System.Web.Http.Cors
{
    /// <summary>Gives the CORS policy for a request.</summary>
    public interface ICorsPolicyProvider
    {
        /// <summary>The policy for <paramref name="request"/> (null: the request gets no CORS headers).</summary>
        Task<CorsPolicy> GetCorsPolicyAsync(HttpRequestMessage request, CancellationToken cancellationToken);
    }
}
