using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http.Filters;

namespace Prinemex.WebService.WebAPI.Caching
{
    /// <summary>
    /// Implements a filter, which specifies the caching behaviour of the http request.
    /// </summary>
    public class CacheControlAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Gets or sets the maximum time (in seconds) the resource is valid.
        /// </summary>
        public int MaxAge { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the resource is public. If true, 
        /// the browser and intermediate proxy servers can cache.
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the resource should not be cached
        /// on the client or any intermediate proxy servers.
        /// </summary>
        public bool NoStore { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the resource should not be cached
        /// on the client.
        /// </summary>
        public bool NoCache { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CacheControlAttribute()
        {
            // Default of 300 seconds (5 minutes) when the attribute usage does not set MaxAge.
            MaxAge = 300;
        }

        /// <summary>
        /// OnActionExecuted event handler.
        /// </summary>
        /// <param name="actionExecutedContext">Execution of the action context.</param>
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            // When caching headers are disabled globally, the response is left untouched whatever
            // the attribute settings are.
            if (Global.WebAPIConfiguration.EnableCachingHeaders)
            {
                HttpResponseMessage outgoingResponse = actionExecutedContext.Response;

                // The response is null when the action ended with an exception; no header is set
                // then.
                if (outgoingResponse != null)
                {
                    CacheControlHeaderValue cacheControlHeader = new CacheControlHeaderValue();

                    // Precedence is NoStore, then NoCache, then Public or Private with MaxAge;
                    // these directives are never combined.
                    if (NoStore)
                    {
                        cacheControlHeader.NoStore = true;
                    }
                    else if (NoCache)
                    {
                        cacheControlHeader.NoCache = true;
                    }
                    else
                    {
                        if (IsPublic)
                        {
                            cacheControlHeader.Public = true;
                        }
                        else
                        {
                            // Private unless IsPublic is set, so shared caches are not told to
                            // store the response by default.
                            cacheControlHeader.Private = true;
                        }

                        // A MaxAge of zero or below sends no max-age directive at all.
                        if (MaxAge > 0)
                        {
                            // E.g. MaxAge 300 gives "max-age=300".
                            cacheControlHeader.MaxAge = new TimeSpan(0, 0, MaxAge);
                        }
                    }

                    // Replaces any Cache-Control header the action set itself.
                    outgoingResponse.Headers.CacheControl = cacheControlHeader;
                }
            }

            base.OnActionExecuted(actionExecutedContext);
        }
    }
}
