/*
 * Registers global exception handling: a filter that turns action exceptions into status
 * responses, a trace logger, and a replacement global exception handler.
 */
using System.Web.Http;
using System.Web.Http.Filters;

namespace Prinemex.WebService.WebAPI.ExceptionHandling
{
    /// <summary>
    /// Config for the ExceptionHandlingDelegatingHandler.
    /// </summary>
    internal class ExceptionHandlingConfig
    {
        /// <summary>
        /// Registers the global ExceptionHandlingDelegetingHandler.
        /// </summary>
        /// <param name="config">The http configuration.</param>
        internal static void Register(HttpConfiguration config)
        {
            GlobalConfiguration.Configuration.Filters.Add(new WebServiceExceptionFilter(Global.Logger));
            // Add rather than Replace keeps any loggers already registered, and this one runs
            // alongside them.
            GlobalConfiguration.Configuration.Services.Add(typeof(System.Web.Http.ExceptionHandling.IExceptionLogger), new TraceExceptionLogger());
            // Replace swaps out the single global handler instead of adding a second one.
            GlobalConfiguration.Configuration.Services.Replace(typeof(System.Web.Http.ExceptionHandling.IExceptionHandler), new WebServiceResponseExceptionHandler(Global.Logger));
        }
    }
}
