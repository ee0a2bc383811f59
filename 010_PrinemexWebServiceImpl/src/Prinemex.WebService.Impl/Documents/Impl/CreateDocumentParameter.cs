/*
 * Serializable request to create a document: its identity, object type, attribute values, response
 * detail level and a CreateFolder switch.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract]
    public class CreateDocumentParameter : ICreateDocumentParameter
    {
        [DataMember]
        public bool CreateFolder { get; set; }

        #region ICreationParameter

        [DataMember]
        public IWSObjectIdentity Item { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }

        #endregion

        #region ICreateDocumentParameter

        [DataMember]
        public IWSObjectIdentity ObjectType { get; set; }

        /// <summary>
        /// No constructor sets this collection, so it stays null unless the caller or deserializer
        /// assigns it.
        /// </summary>
        [DataMember]
        public Collection<IWSAttribute> Attributes { get; set; }

        #endregion
    }
}
