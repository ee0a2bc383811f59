/*
 * Turns exceptions thrown by controller actions into HTTP error responses. The type checks run in
 * order and the first match wins, so a subclass gets the status of its first listed base type.
 * Every non-null exception falls into one of the branches, is logged, and becomes the action's
 * response. When no exception is set, the base filter handles the context.
 */
using System;
using System.Net;
using System.Net.Http;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Logging;
using System.Web.Http.Filters;
using Prinemex.WebService.WebAPI.Response;

namespace Prinemex.WebService.WebAPI.ExceptionHandling
{
    /// <summary>
    /// Our exception filter.
    /// </summary>
    public class WebServiceExceptionFilter : ExceptionFilterAttribute
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogging logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceExceptionFilter"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public WebServiceExceptionFilter(ILogging logger)
        {
            // Rejecting a null logger here means OnException can always write the error.
            this.logger = logger ?? throw new System.ArgumentNullException("logger");
        }

        /// <summary>
        /// Handles the exception context.
        /// </summary>
        /// <param name="actionExecutedContext">The context.</param>
        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            // Stays null only when the context has no exception, because the last else-if catches
            // every other case.
            HttpResponseMessage responseMessage = null;

            if (actionExecutedContext.Exception is AuthenticationException)
            {
                // Fixed text, so no exception detail reaches the client.
                responseMessage = new HttpResponseMessage(HttpStatusCode.Unauthorized)
                {
                    Content = new StringContent("Not authorized")
                };
            }
            else if (actionExecutedContext.Exception is AuthorizationException)
            {
                responseMessage = new HttpResponseMessage(HttpStatusCode.Forbidden)
                {
                    Content = new StringContent("Forbidden")
                };
            }
            else if (actionExecutedContext.Exception is NotImplementedException)
            {
                // Unlike the branches above, the exception's message is appended to the body.
                responseMessage = new HttpResponseMessage(HttpStatusCode.NotImplemented)
                {
                    Content = new StringContent("Not implemented: " + actionExecutedContext.Exception.Message)
                };
            }
            else if (actionExecutedContext.Exception is ArgumentNullException)
            {
                // Only null arguments give 400; other ArgumentException types fall through to the
                // generic 500 branch below.
                responseMessage = new HttpResponseMessage(HttpStatusCode.BadRequest)
                {
                    Content = new StringContent("Invalid request: " + actionExecutedContext.Exception.Message)
                };
            }
            else if (actionExecutedContext.Exception is InvalidOperationException)
            {
                // Subclasses of InvalidOperationException, such as ObjectDisposedException, also
                // end up as 409 with this fixed message.
                responseMessage = new HttpResponseMessage(HttpStatusCode.Conflict)
                {
                    Content = new StringContent("The operation was not valid for the current state.")
                };
            }
            else if (actionExecutedContext.Exception is MaxLicensesReachedException)
            {
                // A reached license limit is reported as 500, not as a client error.
                responseMessage = new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = new StringContent("The maximum number of licenses were reached.")
                };
            }
            else if (actionExecutedContext.Exception is WebServiceException)
            {
                // The response helper builds the body from the exception's own error data.
                responseMessage = Response.WebApiResponseHelper.CreateErrorResponse(
                    actionExecutedContext.Request,
                    (WebServiceException)actionExecutedContext.Exception);
            }
            else if (actionExecutedContext.Exception != null)
            {
                // unknown / unhandled exceptions (eg OutOfMemory), so we use internal error
                int errorType = actionExecutedContext.Exception.HResult;
                // The HResult is converted to the service's error codes. If conversion gives
                // WD_E_NO_ERROR_PARSABLE, the raw HResult stays the error type; otherwise the
                // mapped code's number replaces it.
                ErrorCodes errorCode = (new WebServiceErrorFactory()).ConvertHResult(actionExecutedContext.Exception.HResult);
                if (errorCode != ErrorCodes.WD_E_NO_ERROR_PARSABLE)
                {
                    errorType = (int)errorCode;
                }

                // A 500 response that carries the exception message and the chosen error type.
                responseMessage = Response.WebApiResponseHelper.CreateErrorResponse(
                    actionExecutedContext.Request,
                    HttpStatusCode.InternalServerError,
                    actionExecutedContext.Exception.Message,
                    errorType);
            }

            // all other unhandled exceptions
            if (responseMessage == null)
            {
                // Only reached when the context has no exception.
                base.OnException(actionExecutedContext);
                return;
            }

            // Logging happens only after a response was built, so each non-null exception is
            // logged exactly once here.
            this.logger.WriteError(actionExecutedContext.Exception);

            // Setting Response makes the built message the result in place of the thrown
            // exception.
            actionExecutedContext.Response = responseMessage;
        }
    }
}
