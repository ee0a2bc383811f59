using System;
using System.Runtime.Serialization;
using Prinemex.WebService.Common;
using Prinemex.WebService.Errors;

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// Thrown when the prinemex server refuses a login because all its licenses are in use
    /// (HRESULT <see cref="HResultConstants.MAX_LICENSES_REACHED"/>, 0x8004158C).
    /// </summary>
    [Serializable]
    public class MaxLicensesReachedException : WebServiceException
    {
        /// <summary>
        /// The message the web service returns for this error.
        /// </summary>
        public const string DefaultMessage = "The maximum number of licenses were reached.";

        public MaxLicensesReachedException() : this(DefaultMessage) { }

        public MaxLicensesReachedException(string message) : this(message, null) { }

        public MaxLicensesReachedException(string message, Exception innerException)
            : base(message, ErrorCodes.MaxLicensesReached, innerException)
        {
            this.HResult = HResultConstants.MAX_LICENSES_REACHED;
        }

        protected MaxLicensesReachedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
