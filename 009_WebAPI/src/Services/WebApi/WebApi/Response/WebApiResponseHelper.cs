using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.DTO;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.WebAPI.CustomMediaTypeFormatter;

namespace Prinemex.WebService.WebAPI.Response
{
    /// <summary>
    /// Creates the error responses of the Web API: an HTTP status code and a JSON <see cref="ResponseContainerDTO"/>
    /// body whose <see cref="ResponseContainerDTO.Error"/> (and only entry of <see cref="ResponseContainerDTO.Errors"/>)
    /// holds the message and the error code, with <see cref="ResponseContainerDTO.HasErrors"/> set.
    /// </summary>
    public static class WebApiResponseHelper
    {
        /// <summary>
        /// Creates an error response.
        /// </summary>
        /// <param name="request">The request the response answers.</param>
        /// <param name="statusCode">The HTTP status code of the response.</param>
        /// <param name="message">The error message.</param>
        /// <param name="errorCode">The error code (one of <see cref="ErrorCodes"/> or an HRESULT).</param>
        /// <param name="errorType">The kind of the error. The REST error body has no field for it.</param>
        /// <returns>The response message.</returns>
        public static HttpResponseMessage CreateErrorResponse(HttpRequestMessage request, HttpStatusCode statusCode, string message, int errorCode, ErrorType errorType = ErrorType.Error)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            ErrorResponseDTO error = new ErrorResponseDTO
            {
                Message = message,
                ErrorCode = errorCode
            };

            ResponseContainerDTO content = new ResponseContainerDTO
            {
                Error = error,
                Errors = new Collection<ErrorResponseDTO> { error },
                HasErrors = true
            };

            if (request.GetConfiguration() == null)
            {
                // outside the Web API pipeline there is no configuration to negotiate with: answer JSON
                return new HttpResponseMessage(statusCode)
                {
                    Content = new ObjectContent<ResponseContainerDTO>(content, new CustomJsonMediaTypeFormatter()),
                    RequestMessage = request
                };
            }

            return request.CreateResponse(statusCode, content);
        }

        /// <summary>
        /// Creates the error response for a <see cref="WebServiceException"/>: its message and error code, with the
        /// HTTP status code that belongs to the error code (see <see cref="GetStatusCode"/>).
        /// </summary>
        /// <param name="request">The request the response answers.</param>
        /// <param name="exception">The exception.</param>
        /// <returns>The response message.</returns>
        public static HttpResponseMessage CreateErrorResponse(HttpRequestMessage request, WebServiceException exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            return CreateErrorResponse(request, GetStatusCode(exception.ErrorCode), exception.Message, (int)exception.ErrorCode, ErrorType.Error);
        }

        /// <summary>
        /// Creates the error response for any exception: its message with the given error code, and the HTTP status
        /// code that belongs to the error code (see <see cref="GetStatusCode"/>).
        /// </summary>
        /// <param name="request">The request the response answers.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="errorCode">The error code to report.</param>
        /// <returns>The response message.</returns>
        public static HttpResponseMessage CreateErrorResponse(HttpRequestMessage request, Exception exception, ErrorCodes errorCode)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            return CreateErrorResponse(request, GetStatusCode(errorCode), exception.Message, (int)errorCode, ErrorType.Error);
        }

        /// <summary>
        /// Creates an error response as a completed task, for message handlers that answer without calling the inner handler.
        /// </summary>
        /// <param name="request">The request the response answers.</param>
        /// <param name="statusCode">The HTTP status code of the response.</param>
        /// <param name="message">The error message.</param>
        /// <returns>The task with the response message. Its error code is the HTTP status code.</returns>
        public static Task<HttpResponseMessage> CreateErrorResponseTask(HttpRequestMessage request, HttpStatusCode statusCode, string message)
        {
            return Task.FromResult(CreateErrorResponse(request, statusCode, message, (int)statusCode, ErrorType.Error));
        }

        /// <summary>
        /// The HTTP status code for an error code: 404 for a missing object, 403 for missing rights, 401 for failed
        /// authentication, 409 for an object in a state that forbids the operation (locked, not checked out, ...),
        /// 400 for an invalid object identity or entity, 500 for all other codes.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <returns>The HTTP status code.</returns>
        public static HttpStatusCode GetStatusCode(ErrorCodes errorCode)
        {
            switch (errorCode)
            {
                case ErrorCodes.ObjectNotFound:
                    return HttpStatusCode.NotFound;

                case ErrorCodes.AccessDenied:
                case ErrorCodes.AuthorizationError:
                    return HttpStatusCode.Forbidden;

                case ErrorCodes.AuthenticationError:
                case ErrorCodes.UnknownUsernameOrPassword:
                    return HttpStatusCode.Unauthorized;

                case ErrorCodes.InvalidObjectIdentity:
                case ErrorCodes.InvalidEntity:
                    return HttpStatusCode.BadRequest;

                case ErrorCodes.ObjectAlreadyExists:
                case ErrorCodes.ObjectAlreadyLocked:
                case ErrorCodes.ObjectNotLockable:
                case ErrorCodes.ObjectNotEditable:
                case ErrorCodes.ObjectNotCheckedOut:
                case ErrorCodes.ObjectComponentNotLocked:
                case ErrorCodes.CannotSetLock:
                case ErrorCodes.ObjectNotDeletable:
                case ErrorCodes.DirectoryNotEmpty:
                case ErrorCodes.ExecuteWebServiceContainerWorkLocked:
                    return HttpStatusCode.Conflict;

                default:
                    return HttpStatusCode.InternalServerError;
            }
        }
    }
}
