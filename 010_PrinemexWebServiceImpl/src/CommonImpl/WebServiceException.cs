using System;
using System.Runtime.Serialization;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService
{
    /// <summary>
    /// The exception the web service throws for an error it knows: it carries one of the <see cref="ErrorCodes"/>
    /// (and, where known, the object the error is about), which the callers return as the error of a response.
    /// </summary>
    [Serializable]
    public class WebServiceException : Exception, IPrinemexExceptionDetails
    {
        [NonSerialized]
        private IWSObjectIdentity objectIdentity;

        /// <summary>
        /// Initializes an exception with the code <see cref="ErrorCodes.Unknown"/>.
        /// </summary>
        public WebServiceException()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes an exception with the code <see cref="ErrorCodes.Unknown"/>.
        /// </summary>
        /// <param name="message">the message of the error</param>
        public WebServiceException(string message)
            : this(message, ErrorCodes.Unknown)
        {
        }

        /// <summary>
        /// Initializes an exception.
        /// </summary>
        /// <param name="message">the message of the error</param>
        /// <param name="errorCode">the code of the error</param>
        public WebServiceException(string message, ErrorCodes errorCode)
            : this(message, errorCode, null)
        {
        }

        /// <summary>
        /// Initializes an exception.
        /// </summary>
        /// <param name="message">the message of the error</param>
        /// <param name="errorCode">the code of the error</param>
        /// <param name="innerException">the exception that caused the error</param>
        public WebServiceException(string message, ErrorCodes errorCode, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorCode = errorCode;
            this.HResult = (int)errorCode; // Converter.ExceptionToError reads the code from HResult
        }

        /// <summary>
        /// Initializes an exception for an error the <see cref="IWebServiceErrorFactory"/> created.
        /// </summary>
        /// <param name="error">the error</param>
        public WebServiceException(IWebServiceError error)
            : this(error, null)
        {
        }

        /// <summary>
        /// Initializes an exception for an error the <see cref="IWebServiceErrorFactory"/> created.
        /// </summary>
        /// <param name="error">the error</param>
        /// <param name="innerException">the exception that caused the error</param>
        public WebServiceException(IWebServiceError error, Exception innerException)
            : this(error != null ? error.Message : string.Empty, error != null ? error.ErrorCode : ErrorCodes.Unknown, innerException)
        {
        }

        /// <summary>
        /// Initializes an exception from serialized data.
        /// </summary>
        protected WebServiceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.ErrorCode = (ErrorCodes)info.GetInt32("ErrorCode");
        }

        /// <summary>
        /// The code of the error.
        /// </summary>
        public ErrorCodes ErrorCode { get; set; }

        /// <summary>
        /// The object the error is about; null where unknown.
        /// </summary>
        public IWSObjectIdentity ObjectIdentity
        {
            get { return this.objectIdentity; }
            set { this.objectIdentity = value; }
        }

        /// <summary>
        /// The error of this exception: its message and its code.
        /// </summary>
        public IWebServiceError Error
        {
            get { return new WebServiceError(this.Message, this.ErrorCode); }
        }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorCode", (int)this.ErrorCode);
        }
    }
}
