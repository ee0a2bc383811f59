/*
 * Serializable request to copy one document to a target identity, with copy flags and the level of
 * response detail wanted.
 */
using System.Runtime.Serialization;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract]
    public class CopyDocumentParameter : ICopyDocumentParameter
    {
        [DataMember]
        public IWSObjectIdentity Item { get; set; }

        [DataMember]
        public IWSObjectIdentity Target { get; set; }

        [DataMember]
        public CopyDocumentFlags Flags { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }
    }
}
