/*
 * Serializable request to delete one document, with delete flags and the level of response detail
 * wanted.
 */
using System.Runtime.Serialization;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract]
    public class DeleteDocumentParameter : IDeleteDocumentParameter
    {
        [DataMember]
        public DeleteDocumentFlags Flags { get; set; }

        #region IDeleteParameter

        [DataMember]
        public IWSObjectIdentity Item { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }

        #endregion
    }
}
