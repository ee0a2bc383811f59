using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using Swashbuckle.Examples;
using Swashbuckle.Swagger.Annotations;
using Prinemex.WebService.Authentication.DTO.Impl;
using Prinemex.WebService.Authentication.DTO;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Configuration;
using Prinemex.WebService.DTO.Authentication.JwtAuthentication;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.WebAPI.ApiExamples.Authentication;
using Prinemex.WebService.WebAPI.ApiExamples.Response;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.Authentication.JwtAuthentication;
using Prinemex.WebService.WebAPI.Response;

namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// The authentication controller to manage the login and logout (tokens).
    /// </summary>
    [SwaggerResponse(HttpStatusCode.Unauthorized, "The request could not be authenticated")]
    [SwaggerResponse(HttpStatusCode.Forbidden, "Forbidden")]
    [SwaggerResponse(HttpStatusCode.BadRequest, "Invalid or missing parameters")]
    [Caching.CacheControl(NoStore = true)]
    public sealed class AuthenticationController : BaseController
    {
        /// <summary>
        /// The authentication controller DTO interface.
        /// </summary>
        private IAuthenticationControllerDTO authenticationControllerDTO;

        /// <summary>
        /// Builds the token parameters for both token actions; the constructor guarantees it is not
        /// null.
        /// </summary>
        private IJwtAuthenticationService jwtAuthenticationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationController"/> class.
        /// </summary>
        /// <param name="authenticationControllerDTO">The authentication controller DTO interface.</param>
        public AuthenticationController(IAuthenticationControllerDTO authenticationControllerDTO, IJwtAuthenticationService jwtAuthenticationService)
        {
            // Both dependencies come from the DI container; a missing one fails here instead of on
            // the first call.
            if (authenticationControllerDTO == null)
            {
                throw new ArgumentNullException(nameof(authenticationControllerDTO));
            }

            if (jwtAuthenticationService == null)
            {
                throw new ArgumentNullException(nameof(jwtAuthenticationService));
            }

            this.authenticationControllerDTO = authenticationControllerDTO;
            this.jwtAuthenticationService = jwtAuthenticationService;
        }

        /// <summary>
        /// Retrieves the authentication token to be used in all other calls
        /// that need authentication - current session information is stored on the server.
        /// </summary>
        /// <returns>The response message including the response content.</returns>
        [WebAPIAuthorize]
        [HttpGet]
        [ResponseType(typeof(JwtResponseContainerDTO))]
        public async Task<HttpResponseMessage> GetAuthenticationToken()
        {
            ITokenParameters tokenParameters;
            try
            {
                // The issuer is taken from the incoming request and the lifetime from
                // JwtTimeToLiveMinutes; ValidateToken builds its parameters the same way.
                tokenParameters = this.jwtAuthenticationService.CreateTokenParameters(JwtAuthenticationHandler.CreateIssuerFromRequest(Request), Global.WebAPIConfiguration.JwtTimeToLiveMinutes);
            }
            catch (Exception ex)
            {
                // Any failure building the parameters is logged and answered with 500 and error
                // code 10030; the exception detail stays in the log and is not sent to the caller.
                Logger.WriteError(ex);
                return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.InternalServerError, "Internal service error. Check the log file for more details.", 10030, Errors.ErrorType.Error);
            }

            // Only reached with parameters built; failures inside the DTO call are not caught
            // here.
            var response = await this.authenticationControllerDTO.GetAuthenticationTokenAsync(tokenParameters);
            return CreateResponseMessage(Request, response);
        }

        /// <summary>
        /// Validates the token (it is not an authentication).
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>The response message including the response content.</returns>
        [HttpGet]
        [ResponseType(typeof(JwtValidationResponseContainerDTO))]
        public async Task<HttpResponseMessage> ValidateToken(string token)
        {
            // This action has no WebAPIAuthorize, so it can be called without prior
            // authentication; the simple string parameter is bound from the URI.
            ITokenParameters tokenParameters;
            try
            {
                tokenParameters = this.jwtAuthenticationService.CreateTokenParameters(JwtAuthenticationHandler.CreateIssuerFromRequest(Request), Global.WebAPIConfiguration.JwtTimeToLiveMinutes);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.InternalServerError, "Internal service error. Check the log file for more details.", 10030, Errors.ErrorType.Error);
            }

            var responseContainer = await this.authenticationControllerDTO.ValidateTokenAsync(tokenParameters, token);
            // An invalid token or any validation error yields 401, but the container is still
            // returned so the caller sees the reason.
            if (!responseContainer.IsValid || responseContainer.HasErrors)
            {
                return CreateResponseMessage(Request, responseContainer, HttpStatusCode.Unauthorized);
            }

            // Only a valid, error-free result returns 200.
            return CreateResponseMessage(Request, responseContainer);
        }

        /// <summary>
        /// Determines if the current authenticated user is valid.
        /// </summary>
        /// <returns>The response message including the response content.</returns>
        [WebAPIAuthorize]
        [HttpGet]
        [ResponseType(typeof(UserDetailsResponseContainerDTO))]
        [SwaggerResponseExample(HttpStatusCode.OK, typeof(UserDetailsResponseContainerDTOExample))]
        public HttpResponseMessage IsValidUser()
        {
            var responseContainer = this.authenticationControllerDTO.IsValidUser();
            return CreateResponseMessage(Request, responseContainer);
        }

        /// <summary>
        /// Logout the current user.
        /// </summary>
        /// <returns>The response message including the response content.</returns>
        [WebAPIAuthorize]
        [HttpPost]
        [ResponseType(typeof(ResponseContainerDTO))]
        [SwaggerResponseExample(HttpStatusCode.OK, typeof(ResponseContainerDTOExample))]
        public HttpResponseMessage Logout()
        {
            // Relies on the context set in BaseController.Initialize; if that step failed, null is
            // passed here.
            var responseContainer = this.authenticationControllerDTO.Logout(this.AuthenticationContext);
            return CreateResponseMessage(Request, responseContainer);
        }
    }
}
