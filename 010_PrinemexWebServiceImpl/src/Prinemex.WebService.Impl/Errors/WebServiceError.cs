using System.Runtime.Serialization;

namespace Prinemex.WebService.Errors.Impl
{
    /// <summary>
    /// An error of the web service: a message and one of the <see cref="ErrorCodes"/>.
    /// <see cref="WebServiceErrorFactory"/> creates them and converts them to and from <see cref="IError"/>.
    /// </summary>
    [DataContract()]
    public class WebServiceError : IWebServiceError
    {
        /// <summary>
        /// Initializes an error with the code <see cref="ErrorCodes.Unknown"/>.
        /// </summary>
        public WebServiceError()
            : this(string.Empty, ErrorCodes.Unknown)
        {
        }

        /// <summary>
        /// Initializes an error.
        /// </summary>
        /// <param name="message">the message of the error</param>
        /// <param name="errorCode">the code of the error</param>
        public WebServiceError(string message, ErrorCodes errorCode)
        {
            this.Message = message;
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// The message of the error.
        /// </summary>
        [DataMember()]
        public string Message { get; set; }

        /// <summary>
        /// The code of the error.
        /// </summary>
        [DataMember()]
        public ErrorCodes ErrorCode { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format("[{0}] {1}", (int)this.ErrorCode, this.Message);
        }
    }
}
