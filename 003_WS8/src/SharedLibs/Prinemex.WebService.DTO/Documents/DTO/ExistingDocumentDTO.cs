/*
 * Describes an existing document, as sent in UpdateDocumentDTO. It adds an object type and
 * attribute values to ExistingItemIdentityDTO; both are optional, so either may be null.
 */
#region

using System.Collections.ObjectModel;
using System.Runtime.Serialization;

using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.ObjectTypes.DTO;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class ExistingDocumentDTO : ExistingItemIdentityDTO
    {
        #region Public Properties

        [DataMember]
        public ObjectTypeIdentityDTO ObjectType { get; set; }

        [DataMember]
        public Collection<AttributeDTO> Attributes { get; set; }

        #endregion
    }
}
