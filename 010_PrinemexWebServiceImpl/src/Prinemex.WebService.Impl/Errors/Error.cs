using System.Runtime.Serialization;

namespace Prinemex.WebService.Errors.Impl
{
    /// <summary>
    /// The error that a response container returns to the caller: a message, a numeric code
    /// (a value of <see cref="ErrorCodes"/>, an HRESULT or an HTTP status) and the kind of the error.
    /// </summary>
    [DataContract()]
    public class Error : IError
    {
        /// <summary>
        /// Initializes an empty error of the type <see cref="ErrorType.Error"/>.
        /// </summary>
        public Error()
            : this(string.Empty, 0, ErrorType.Error)
        {
        }

        /// <summary>
        /// Initializes an error of the type <see cref="ErrorType.Error"/>.
        /// </summary>
        /// <param name="message">the message of the error</param>
        /// <param name="errorCode">the code of the error</param>
        public Error(string message, int errorCode)
            : this(message, errorCode, ErrorType.Error)
        {
        }

        /// <summary>
        /// Initializes an error.
        /// </summary>
        /// <param name="message">the message of the error</param>
        /// <param name="errorCode">the code of the error</param>
        /// <param name="type">the kind of the error</param>
        public Error(string message, int errorCode, ErrorType type)
        {
            this.Message = message;
            this.ErrorCode = errorCode;
            this.Type = type;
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
        public int ErrorCode { get; set; }

        /// <summary>
        /// The kind of the error.
        /// </summary>
        [DataMember()]
        public ErrorType Type { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format("[{0} {1}] {2}", this.Type, this.ErrorCode, this.Message);
        }
    }
}
