/*
 * Blocks a Web API action with a 403 Forbidden plain-text response unless the server session
 * reports a given license as present. OnActionExecuting asks the session of the current request
 * context once and caches the answer in a static field shared by every instance of this attribute,
 * so later requests skip the session call. If the request context, its connection or its session
 * is missing, the lookup cannot run and the cache stays empty. That request is refused and the
 * next one tries again.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

using PRINEMEXLib;

using Prinemex.WebService.Context;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.WebAPI.ActionFilters
{
    /// <summary>
    /// <para>A filter which checks if a license with a given ID exists.
    /// The result is cached after the first check.</para>
    /// <para>If the license was found the action is executed normally. Otherwise an error is returned.</para>
    /// </summary>
    public class LicenseCheckFilterAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="licenseId"></param>
        public LicenseCheckFilterAttribute(int licenseId)
        {
            // licenseFound is static, so each time any instance of this attribute is constructed,
            // this line clears the cached result for all instances.
            licenseFound = null;
            this.licenseId = licenseId;
        }

        /// <summary>
        /// <see cref="ActionFilterAttribute.OnActionExecuting(HttpActionContext)"/>
        /// </summary>
        /// <param name="actionContext"></param>
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (!licenseFound.HasValue)
            {
                try
                {
                    IRequestContext requestContext = Context.Impl.RequestContext.Current;

                    if (requestContext != null)
                    {
                        if (requestContext.RequestConnection != null)
                        {
                            IWMSession6 session = requestContext.RequestConnection.WMSession;

                            if (session != null)
                            {
                                // The ID is shifted into the top byte before the call, so ID 5
                                // becomes 5 << 24 = 83886080. The second out value is discarded.
                                session.GetLicenceInfo(licenseId << 24, out bool found, out dynamic _);
                                licenseFound = found;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GlobalLog.Logger?.WriteError(ex);

                    // A lookup that throws is cached as false, so every later request is refused
                    // without asking the session again.
                    licenseFound = false;
                }
            }

            // The cache is still empty here only when no session was reachable. Nothing is cached,
            // so the next request repeats the lookup.
            if (!licenseFound.HasValue)
            {
                actionContext.Response = CreateNoLicenseResponse($"The required license with ID '{licenseId}' could not be found on the server.");
            }
            else
            {
                if (licenseFound.Value)
                {
                    // Only call base implementation if the license could be found!
                    base.OnActionExecuting(actionContext);
                }
                else
                {
                    actionContext.Response = CreateNoLicenseResponse($"The required license with ID '{licenseId}' could not be found on the server.");
                }
            }
        }

        private HttpResponseMessage CreateNoLicenseResponse(string message)
        {
            return new HttpResponseMessage(HttpStatusCode.Forbidden)
            {
                Content = new StringContent(message),
            };
        }

        private static bool? licenseFound;
        private readonly int licenseId;
    }
}
