/*
 * Logs a START line before each action and a DONE line with the elapsed milliseconds after it,
 * both tagged "controller/action" from the route data. The stopwatch field links the two calls:
 * OnActionExecuting creates and starts it, and OnActionExecuted stops and reads it.
 * OnActionExecuted therefore needs an earlier OnActionExecuting on the same instance.
 */
using System.Diagnostics;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

using Prinemex.WebService.WebAPI;

namespace Prinemex.WebService.WebAPI.ActionFilters
{
    /// <summary>
    /// A action filter wich measures execution time of actions and logs them as part of the echo functionality
    /// </summary>
    public class StopwatchActionFilterAttribute : ActionFilterAttribute
    {
	    private Stopwatch stopwatch;

	    /// <summary>
	    /// <see cref="ActionFilterAttribute.OnActionExecuting"/>
	    /// </summary>
	    public override void OnActionExecuting(HttpActionContext actionContext)
        {
            stopwatch = new Stopwatch();
            stopwatch.Start();

            // A missing route value formats as an empty string, giving for example "/Get" when the
            // route data has no controller.
            string infoString = string.Format("{0}/{1}", actionContext.RequestContext.RouteData.Values["controller"], actionContext.RequestContext.RouteData.Values["action"]);
            Global.Logger.Write(string.Format("Action '{0}': START", infoString));
            base.OnActionExecuting(actionContext);
        }

	    /// <summary>
	    /// <see cref="ActionFilterAttribute.OnActionExecuted"/>
	    /// </summary>
	    public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            base.OnActionExecuted(actionExecutedContext);

            // The stopwatch stops only after base.OnActionExecuted has run, so the time of that
            // call is included in the measurement.
            stopwatch.Stop();

            string infoString = string.Format("{0}/{1}", actionExecutedContext.ActionContext.RequestContext.RouteData.Values["controller"], actionExecutedContext.ActionContext.RequestContext.RouteData.Values["action"]);
            Global.Logger.Write(string.Format("Action '{0}': DONE", infoString));
            Global.Logger.Write(string.Format("Time elapsed executing '{0}': {1}ms", infoString, stopwatch.ElapsedMilliseconds));
        }

    }
}
