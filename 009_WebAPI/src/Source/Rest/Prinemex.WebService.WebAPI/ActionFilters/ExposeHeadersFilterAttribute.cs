using System;
using System.Net.Http.Headers;
using System.Web.Http.Filters;

using Prinemex.WebService.WebAPI.Common;

namespace Prinemex.WebService.WebAPI.ActionFilters
{
    /// <summary>
    /// Add a 'Access-Control-Expose-Headers' header to the response which includes all passed names.
    /// </summary>
    public class ExposeHeadersFilterAttribute : ActionFilterAttribute
    {
        private readonly string[] headerNames;

        private const string EXPOSE_HEADER_NAME = "Access-Control-Expose-Headers";

        /// <summary>
        /// 
        /// </summary>
        /// <param name="headerNames">Names of headers to expose to end-user javascript code.</param>
        public ExposeHeadersFilterAttribute(params string[] headerNames)
        {
            // With params, an attribute written with no names yields an empty array, not null.
            // Null arrives only if null is passed explicitly.
            this.headerNames = headerNames ?? throw new ArgumentNullException(nameof(headerNames));
        }

        /// <summary>
        /// <see cref="ActionFilterAttribute.OnActionExecuted(System.Web.Http.Filters.HttpActionExecutedContext)"/>
        /// </summary>
        /// <param name="actionExecutedContext">Action executed context</param>
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            try
            {
                // Any failure, such as a missing response after the action threw, is logged below
                // and the response is sent unchanged.
                actionExecutedContext.Response.Headers.TryAddHeaderValue(EXPOSE_HEADER_NAME, headerNames);
            }
            catch (Exception ex)
            {
                Global.Logger.WriteError(ex);
            }
        }
    }
}
