using System;

namespace Prinemex.WebService.Common
{
    /// <summary>
    /// These strings are const, so callers in other assemblies compile the text in and must be
    /// rebuilt when it changes.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// either user-name or password is not set
        /// </summary>
        public const String LOGIN_DATA_INCOMPLETE = "user-name and/or user-password not set.";

        /// <summary>
        /// not an exception, get return message of prinemex login-operation
        /// </summary>
        public const String LOGIN_FORBIDDEN_RESPONSE = "The connection was refused by the server: invalid user-credentials provided";

        /// <summary>
        /// request (operation) was executed, no error occured
        /// </summary>
        public const String OK = "Request succeeded";

        /// <summary>
        /// request failed due missing authentication
        /// </summary>
        public const String AUTH_DENIED = "The request could not be authenticated";

        /// <summary>
        /// Indicates that the request could not be authenticated, 
        /// usually because there is no service-context instance available, so this 
        /// seems to be a general problem with the credentials provided
        /// </summary>
        public const String AUTH_CREDENTIALS_NOT_LOGGED_IN = "Forbidden";

        /// <summary>
        /// authentication failed due unknown context menu/code 1106 
        /// </summary>
        public const String AUTH_ERROR_UNKNOWN = "Unknown Authentication-Error";

        /// <summary>
        /// applicable if the body data provided is a stream and
        /// the stream cannot be read (body-data not provided or stream closed)
        /// </summary>
        public const String BINARY_STREAM_INPUT_READ_ERROR = "Can not read the input-stream";

        /// <summary>
        /// the specified object cannot be found within prinemex
        /// </summary>
        public const String PRINEMEX_OBJECT_NOT_FOUND = "Object not found";

        /// <summary>
        /// a paramerter containing relevant data is not set, or contains and empty string
        /// </summary>
        public const String PARAMETER_DATA_NULL = "The required parameter was not set";

        /// <summary>
        /// Broader than PARAMETER_DATA_NULL: it covers parameters that are wrong, not only absent
        /// ones.
        /// </summary>
        public const String PARAMETER_INVALID = "Invalid or missing parameters";

        /// <summary>
        /// NULL-reference exception provided by the search service, 
        /// probably no <seealso cref="SearchParameterBase"/> was provided
        /// or it does not contain any conditions
        /// </summary>
        public const String PARAMETER_SEARCH_CONDITIONS_NULL = "Invalid or missing search conditions";

        public const String PRINEMEX = "prinemex";

        public const String PRINEMEX_OBJECT_ID = "prinemex object-ID";
    }
}
