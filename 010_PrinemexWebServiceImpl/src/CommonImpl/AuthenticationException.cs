/*
 * Exception for failed logins: each constructor chains to the next, so a bare or message-only
 * instance carries ErrorCodes.E_LOGIN_FAILED and no inner exception before reaching
 * WebServiceException.
 */
using System;
using Prinemex.WebService.Errors;

namespace Prinemex.WebService.Common.Impl
{
    [Serializable]
    public class AuthenticationException : WebServiceException
    {
        public AuthenticationException() : this(string.Empty) { }

        public AuthenticationException(string message) : this(message, ErrorCodes.E_LOGIN_FAILED) { }

        public AuthenticationException(string message, ErrorCodes errorCode) : this(message, errorCode, null) { }

        public AuthenticationException(string message, ErrorCodes errorCode, Exception innerException) : base(message, errorCode, innerException) { }
    }

}
