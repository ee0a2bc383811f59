using System;
using System.Runtime.Serialization;
using Prinemex.WebService.Errors;

namespace Prinemex.WebService.Impl.Authentication.JwtAuthentication
{
    /// <summary>
    /// Thrown when the secret that signs and validates the JSON web tokens is missing or empty.
    /// </summary>
    [Serializable]
    public class InvalidSigningSecretException : WebServiceException
    {
        public InvalidSigningSecretException() : this("The signing secret is invalid.") { }

        public InvalidSigningSecretException(string message) : this(message, null) { }

        public InvalidSigningSecretException(string message, Exception innerException)
            : base(message, ErrorCodes.InvalidJwtSigningSecret, innerException)
        {
        }

        protected InvalidSigningSecretException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
