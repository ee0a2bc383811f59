using System;
using System.Web.Http.Filters;

using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context;
using Prinemex.WebService.Context.Impl;

namespace Prinemex.WebService.WebAPI.ActionFilters
{
    /// <summary>
    /// <para>An action filter which cleans up after each action i.e. dispose allocated resources.</para>
    /// </summary>
    public class CleanUpActionFilter : ActionFilterAttribute
    {
        /// <summary>
        /// <see cref="ActionFilterAttribute.OnActionExecuted(HttpActionExecutedContext)"/>
        /// </summary>
        /// <param name="actionExecutedContext"></param>
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            // Any failure here is only logged, so cleanup can never replace or fail the response
            // that was already produced.
            try
            {
                // Last access for closing if necessary
                IRequestContext requestContext = Context.Impl.RequestContext.Current;
                // LastUsed is stamped before the request context is cleared below, since the
                // connection is reachable only through it.
                if (requestContext != null && requestContext.RequestConnection != null)
                {
                    ((IConnection)requestContext.RequestConnection).LastUsed = DateTime.Now;
                }

                // Cleanup after authentication 
                PrinemexConnectionManager.CleanUpCallContext(AuthenticationContext.Current);

                // Release references to local objects
                AuthenticationContext.Current = null;
                // Both contexts are cleared after every action so the next request on this thread
                // does not see them.
                Context.Impl.RequestContext.Current = null;
            }
            catch (Exception ex)
            {
                Global.Logger.WriteError(ex);
            }
        }
    }
}
