/*
 * Serializable request for a document's details: the item, attribute flags and a list of string
 * values; it serves both parameter interfaces it names.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract]
    public class DetailDocumentParameter : IDetailDocumentParameter, IWSObjectParameter
    {
        #region IDetailParameter

        [DataMember]
        public IWSObjectIdentity Item { get; set; }

        [DataMember]
        public WSAttributeFlags AttributeFlags { get; set; }

        [DataMember]
        public Collection<string> Values { get; set; }

        #endregion
    }
}
