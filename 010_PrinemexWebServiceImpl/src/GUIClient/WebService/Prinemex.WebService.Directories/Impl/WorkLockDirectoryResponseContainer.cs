/*
 * Adds an item identity to the inherited ItemResponseContainer result for a work-lock directory
 * call.
 */
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.Directories.Impl
{
    public class WorkLockDirectoryResponseContainer : ItemResponseContainer, IWorkLockDirectoryResponseContainer
    {
        #region IWorkLockDirectoryResponseContainer Members

        /// <summary>
        /// Plain auto-property with no serialization attributes, and the class has no DataContract
        /// either.
        /// </summary>
        public IWSObjectIdentity ItemIdentity { get; set; }

        #endregion
    }
}
