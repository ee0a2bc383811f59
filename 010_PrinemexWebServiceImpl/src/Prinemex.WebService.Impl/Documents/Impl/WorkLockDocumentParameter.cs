/*
 * Serializable request to work-lock one document, with a switch for whether it should also be
 * downloaded.
 */
using System.Runtime.Serialization;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract]
    public class WorkLockDocumentParameter : IWorkLockDocumentParameter
    {
        [DataMember]
        public IWSObjectIdentity Item { get; set; }

        [DataMember]
        public bool ShouldDownload { get; set; }
    }
}
