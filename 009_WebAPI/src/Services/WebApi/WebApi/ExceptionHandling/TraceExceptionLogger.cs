using System.Diagnostics;
using System.Web.Http.ExceptionHandling;

namespace Prinemex.WebService.WebAPI.ExceptionHandling
{
    /// <summary>
    /// Logs caugh http eceptionso to the trace.
    /// </summary>
    public class TraceExceptionLogger : ExceptionLogger
    {
        /// <summary>
        /// Logs the exception to the trace.
        /// </summary>
        /// <param name="context">The exception logger context.</param>
        public override void LogCore(ExceptionLoggerContext context)
        {
            // ToString includes the type, message, stack trace and inner exceptions.
            Trace.TraceError(context.ExceptionContext.Exception.ToString());
        }
    }
}
