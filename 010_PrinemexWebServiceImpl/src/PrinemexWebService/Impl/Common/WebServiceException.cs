using Prinemex.WebService.Common;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Impl.Common;
using System;
namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// wrapper ex for WebServiceError.
    /// </summary>
    public class AuthorizationException : WebServiceException
    {
        #region constructors
        /// <summary>
        /// initializes an instance of the AuthorizationException class.
        /// </summary>
        public AuthorizationException() : this(string.Empty) { }

        /// <summary>
        /// initializes an instance of the AuthorizationException class.
        /// </summary>
        /// <param name="message">name of the error.</param>
        public AuthorizationException(string message) : this(message, ErrorCodes.ACCESS_DENIED) { }

        /// <summary>
        /// initializes an instance of the AuthorizationException class.
        /// </summary>
        /// <param name="message">name of the error.</param>
        /// <param name="errorCode">code of the error.</param>
        public AuthorizationException(string message, ErrorCodes errorCode) : this(message, errorCode, null) { }

        /// <summary>
        /// initializes an instance of the AuthorizationException class.
        /// </summary>
        /// <param name="message">name of the error.</param>
        /// <param name="errorCode">code of the error.</param>
        /// <param name="innerException">inner ex</param>
        public AuthorizationException(string message, ErrorCodes errorCode, Exception innerException)
            : base(message, errorCode, innerException) { }
        #endregion
    }
}
