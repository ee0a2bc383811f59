using System.Web;
using Newtonsoft.Json;
using System.Web.Http.ExceptionHandling;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.WebAPI.ExceptionHandling
{
    /// <summary>
    /// Provides a <see cref="HandleException"/> function, which is intended to be used for global
    /// exceptions handling, returning the error inside a response container.
    /// </summary>
    public class WebServiceResponseExceptionHandler : ExceptionHandler
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logger">The logger instance.</param>
        public WebServiceResponseExceptionHandler(ILogging logger)
            : base(logger)
        {
        }

        /// <summary>
        /// This function is intended to be used for global
        /// exceptions handling, returning the error inside a response container.
        /// </summary>
        /// <param name="context">The context including the exceptions.</param>
        public override void HandleException(ExceptionHandlerContext context)
        {
            base.HandleException(context);
            ResponseContainerDTO response = new ResponseContainerDTO
            {
                Error = new Errors.DTO.ErrorResponseDTO()
            };

            // Only license exhaustion gets its own message and code; every other exception maps to
            // the generic code 10030, so no exception text reaches the client.
            if (context.Exception is MaxLicensesReachedException)
            {
                response.Error.Message = "The maximum number of licenses were reached.";
                response.Error.ErrorCode = 10410;
            }
            else
            {
                response.Error.Message = "Oops! Sorry! Something went wrong. For more details please see the web service log.";
                response.Error.ErrorCode = 10030;
            }

            // This result replaces the default error response; the body is the container
            // serialized as JSON.
            context.Result = new WebServiceErrorResult
            {
                Request = context.ExceptionContext.Request,
                Content = JsonConvert.SerializeObject(response)
            };
        }
    }
}
