/*
 * Asks for details of the document in Item. AttributeFlags is an optional WSAttributeFlags value
 * that defaults to zero, and Values is an optional list of strings that stays null when not sent.
 */
#region

using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.ObjectTypes.DTO;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class GetDocumentDetailsDTO
    {
        #region Public Properties

        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        [DataMember]
        public WSAttributeFlags AttributeFlags { get; set; }

        [DataMember]
        public Collection<string> Values { get; set; }

        #endregion
    }
}
