using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Errors.Impl
{
    /// <summary>
    /// What an exception tells about a prinemex error: its code and, where known, the object it is about.
    /// </summary>
    public class PrinemexExceptionDetails : IPrinemexExceptionDetails
    {
        /// <summary>
        /// The code of the error.
        /// </summary>
        public ErrorCodes ErrorCode { get; set; }

        /// <summary>
        /// The object the error is about; null where unknown.
        /// </summary>
        public IWSObjectIdentity ObjectIdentity { get; set; }
    }
}
