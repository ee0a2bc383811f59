/*
 * Response for a work-lock request, adding the identity of the affected item.
 */
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Documents.Impl
{
    public class WorkLockDocumentResponseContainer : ItemResponseContainer, IWorkLockDocumentResponseContainer
    {
        #region Properties

        public IWSObjectIdentity ItemIdentity { get; set; }

        #endregion
    }
}
