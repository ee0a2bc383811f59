using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.ModelBinding;

using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.WebAPI.ActionFilters
{
    /// <summary>
    /// <para>Action filter which checks if the passed arguments of an action are valid.</para>
    /// <para>For example -> Passed a NULL value to an action argument which is decorated wirth the [Required] attribute.</para>
    /// </summary>
    public class ModelStateValidationFilterAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// <see cref="ActionFilterAttribute.OnActionExecuting"/>
        /// </summary>
        /// <param name="actionContext">The action context in which the action was called.</param>
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // Setting actionContext.Response here short-circuits the pipeline, so the action
            // itself never runs.
            if (!actionContext.ModelState.IsValid)
            {
                var errorMessage = CreateErrorMessageFromModelState(actionContext.ModelState);

                IResponseContainer responseContainer = new ResponseContainer
                {
                    Error = new Error(errorMessage, (int)System.Net.HttpStatusCode.BadRequest, ErrorType.PrinemexRest)
                };

                // The 400 code is sent both as the HTTP status and inside the error body.
                actionContext.Response = actionContext.Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, responseContainer);
            }
        }

        /// <summary>
        /// Creates an error message based on the given ModelStateDictionary.
        /// </summary>
        /// <param name="modelState"></param>
        /// <returns></returns>
        private string CreateErrorMessageFromModelState(ModelStateDictionary modelState)
        {
            StringBuilder errorMessageBuilder = new StringBuilder("The request is invalid. ");

            foreach(var keyValuePair in modelState)
            {
                var key = keyValuePair.Key;
                var errors = keyValuePair.Value.Errors;

                if(errors != null && errors.Count > 0)
                {
                    // An error without a message falls back to its exception's message. If both
                    // are missing, an empty text is shown.
                    foreach(var errorMessage in errors.Select((error) => string.IsNullOrEmpty(error.ErrorMessage) && error.Exception != null ? error.Exception.Message : error.ErrorMessage).ToArray())
                    {
                        // Example result: "The request is invalid. --> model.Name: The Name field
                        // is required." plus a line break. The first entry continues the prefix
                        // line.
                        errorMessageBuilder.AppendLine($"--> {key}: {errorMessage}");
                    }
                }
            }

            return errorMessageBuilder.ToString();
        }
    }

}
