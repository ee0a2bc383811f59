/*
 * Times each controller action and, when the service log level passes the Debug comparison, logs
 * its start, its arguments and its end with the elapsed milliseconds. OnActionExecuting creates
 * and starts a stopwatch and stores it in the request's property bag under a fixed key.
 * OnActionExecuted takes it back, stops it and removes it. The logged user name comes from
 * AuthenticationContext.Current, which BasicAuthenticationHandler fills after a successful login,
 * so unauthenticated requests are logged with an empty name.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Newtonsoft.Json;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.Logging
{
	/// <summary>
	/// An action filter to track user request about id and elapsed time.
	/// Log Level DEBUG will be configured for this.
	/// </summary>
	public class LoggingActionFilter : ActionFilterAttribute
	{
		private readonly ILogging logger;
		private const string STATE_START = "START";
		private const string STATE_END = "DONE";
		/// <summary>
		/// Key shared by the two overrides to pass the stopwatch through Request.Properties, which
		/// belongs to a single request, so concurrent requests never share a timer.
		/// </summary>
		private const string EXECUTION_STOPWATCH = "EXECUTION_STOPWATCH";

		public LoggingActionFilter(ILogging logger)
		{
			this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
		}

		#region Methods

		public override void OnActionExecuting(HttpActionContext actionContext)
		{
			if (actionContext == null)
			{
				throw new ArgumentNullException(nameof(actionContext));
			}

			var stopwatch = new Stopwatch();
			actionContext.Request.Properties[EXECUTION_STOPWATCH] = stopwatch; // not the call context: Mono serializes it across AppDomains

			// The stopwatch starts before the start and argument logging, so time spent
			// serializing arguments is included in the reported duration.
			stopwatch.Start();

			if (ServiceContext.LogLevel >= LogLevel.Debug)
			{
				this.LogUserRequestStart(actionContext);
				this.LogActionParameters(actionContext);
			}

			base.OnActionExecuting(actionContext);
		}

		public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
		{
			if (actionExecutedContext == null)
			{
				throw new ArgumentNullException(nameof(actionExecutedContext));
			}

			base.OnActionExecuted(actionExecutedContext);

			// Extract elapsed time from stopwatch
			long elapsedMilliseconds = 0;
			// If no stopwatch is found, for example because OnActionExecuting did not run for this
			// request, elapsedMilliseconds stays 0 and the end line reports "[0 ms]".
			actionExecutedContext.Request.Properties.TryGetValue(EXECUTION_STOPWATCH, out object actual);
			if (actual is Stopwatch stopwatch)
			{
				stopwatch.Stop();
				elapsedMilliseconds = stopwatch.ElapsedMilliseconds;
				// Removing the entry releases the stopwatch and means a second call for the same
				// request finds nothing and reports 0 ms.
				actionExecutedContext.Request.Properties.Remove(EXECUTION_STOPWATCH);
			}

			// Log data
			if (ServiceContext.LogLevel >= LogLevel.Debug)
			{
				this.LogUserRequestEnd(actionExecutedContext.ActionContext, elapsedMilliseconds);
			}
		}

		/// <summary>
		/// Logs the requested action name and the current user.
		/// </summary>
		/// <param name="actionContext">The request context.</param>
		private void LogUserRequestStart(HttpActionContext actionContext)
		{
			if (actionContext == null)
			{
				throw new ArgumentNullException(nameof(actionContext));
			}

			// This is the controller's type name as declared, for example "OrdersController", not
			// the route segment.
			string controllerName = actionContext.ControllerContext.ControllerDescriptor.ControllerType.Name;
			string actionName = actionContext.ActionDescriptor.ActionName;
			// The name stays empty when there is no authentication context or no credentials in
			// it.
			string userName = string.Empty;

			if (AuthenticationContext.Current != null)
			{
				var authenticationContext = AuthenticationContext.Current.LoginCredentials;
				if (authenticationContext != null)
				{
					userName = authenticationContext.GetDownLevelLogonName();
				}
			}

			// The line is written at Info, although the caller only reaches it after the
			// Debug-level check.
			logger.Write($"Execute controller action '{controllerName}/{actionName}' for user '{userName}: {STATE_START}", LogLevel.Info);
		}

		/// <summary>
		/// Logs the requested action name, the current user and the used time.
		/// </summary>
		/// <param name="actionContext">The request context.</param>
		/// <param name="elapsedMilliseconds">The used time to execute the action.</param>
		private void LogUserRequestEnd(HttpActionContext actionContext, long elapsedMilliseconds)
		{
			if (actionContext == null)
			{
				throw new ArgumentNullException(nameof(actionContext));
			}

			string controllerName = actionContext.ControllerContext.ControllerDescriptor.ControllerType.Name;
			string actionName = actionContext.ActionDescriptor.ActionName;
			string userName = string.Empty;

			if (AuthenticationContext.Current != null)
			{
				var authenticationContext = AuthenticationContext.Current.LoginCredentials;
				if (authenticationContext != null)
				{
					userName = authenticationContext.GetDownLevelLogonName();
				}
			}

			// Same format as the start line, with the state "DONE" and the duration appended, for
			// example "[42 ms]".
			logger.Write($"Execute controller action '{controllerName}/{actionName}' for user '{userName}: {STATE_END} [{elapsedMilliseconds} ms]", LogLevel.Info);
		}

		/// <summary>
		/// Logs the request action parameters.
		/// </summary>
		/// <param name="actionContext">The request context.</param>
		private void LogActionParameters(HttpActionContext actionContext)
		{
			if (actionContext == null)
			{
				throw new ArgumentNullException(nameof(actionContext));
			}

			// An action with no bound arguments logs nothing here.
			if (actionContext.ActionArguments == null)
			{
				return;
			}

			foreach (string argumentName in actionContext.ActionArguments.Keys)
			{
				object value = actionContext.ActionArguments[argumentName];

				// Strings are written as they are, so they appear without JSON quotes.
				if (value is string s)
				{
					logger.Write($"Action argument [{argumentName}] = {s}");
				}
				else
				{
					// Every other value is serialized with Json.NET. A null argument appears as
					// "null", and a complex object appears as its JSON.
					logger.Write($"Action argument [{argumentName}] = {JsonConvert.SerializeObject(value)}");
				}
			}
		}

		#endregion
	}
}
