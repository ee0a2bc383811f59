/*
 * Signals a request that has no usable prinemex connection or session; every constructor ends in
 * the base constructor with ErrorCodes.InvalidPrinemexSession, which that constructor also stores
 * as the HResult.
 */
using System;
using System.Runtime.Serialization;
using Prinemex.WebService.Errors;

namespace Prinemex.WebService.Connection.Impl
{
    /// <summary>
    /// Thrown when the request has no usable prinemex connection or session.
    /// </summary>
    [Serializable]
    public class SessionException : WebServiceException
    {
        public SessionException() : this("The prinemex session is not available.") { }

        public SessionException(string message) : this(message, null) { }

        public SessionException(string message, Exception innerException)
            : base(message, ErrorCodes.InvalidPrinemexSession, innerException)
        {
        }

        /// <summary>
        /// Deserialization restores ErrorCode through the base constructor, which reads the value
        /// that GetObjectData stored.
        /// </summary>
        protected SessionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
