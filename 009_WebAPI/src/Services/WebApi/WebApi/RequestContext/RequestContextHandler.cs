using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Threading.Tasks;
using Prinemex.WebService.Context;
using Prinemex.WebService.I18N;
using Prinemex.WebService.I18N.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WebAPI.I18N;

namespace Prinemex.WebService.WebAPI.RequestContext
{
    /// <summary>
    /// Opens the request context (<see cref="Context.Impl.RequestContext.Current"/>) for each request and closes it
    /// when the response is ready. If the client language is evaluated (<c>EvaluateClientLanguage</c>), it sets the
    /// context's LCID from the header <see cref="I18NConstants.WD_ACCEPT_LANGUAGE_HEADER"/>, or else from the
    /// preferred language of <c>Accept-Language</c>.
    /// </summary>
    public class RequestContextHandler : DelegatingHandler
    {
        private readonly IInternationalizationProvider internationalizationProvider = new InternationalizationProvider();

        /// <summary>
        /// Handles the request within its request context.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The response.</returns>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Each request starts without the identifiers of the request and authentication contexts, as under IIS:
            // Mono's ASP.NET lets the logical call context of the application's start flow into every request.
            CallContext.FreeNamedDataSlot("##RequestContextIdentifier##");
            CallContext.FreeNamedDataSlot("##AuthenticationContextIdentifier##");

            IRequestContext requestContext = Context.Impl.RequestContext.Current;

            try
            {
                if (Context.Impl.ServiceContext.EvaluateClientLanguage)
                {
                    int? lcid = GetClientLCID(request);
                    if (lcid.HasValue)
                    {
                        requestContext.LCID = lcid;
                    }
                }

                return await base.SendAsync(request, cancellationToken);
            }
            finally
            {
                Context.Impl.RequestContext.Current = null;
            }
        }

        /// <summary>
        /// Gets the LCID of the language the client asks for; null if it asks for none or for an unknown one.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The LCID or null.</returns>
        private int? GetClientLCID(HttpRequestMessage request)
        {
            string language = null;
            IEnumerable<string> values;

            if (request.Headers.TryGetValues(I18NConstants.WD_ACCEPT_LANGUAGE_HEADER, out values))
            {
                language = values
                    .SelectMany(value => value.Split(','))
                    .Select(value => value.Split(';')[0].Trim())
                    .FirstOrDefault(value => value.Length > 0);
            }
            else if (request.Headers.AcceptLanguage != null)
            {
                language = request.Headers.AcceptLanguage
                    .OrderByDescending(value => value.Quality ?? 1.0)
                    .Select(value => value.Value)
                    .FirstOrDefault();
            }

            if (string.IsNullOrEmpty(language) || language == "*")
            {
                return null;
            }

            try
            {
                return internationalizationProvider.ConvertCultureNameToLCID(language);
            }
            catch (Exception ex)
            {
                Global.Logger?.Write(string.Format("The client language '{0}' is unknown: {1}", language, ex.Message), LogLevel.Warning);
                return null;
            }
        }
    }
}
