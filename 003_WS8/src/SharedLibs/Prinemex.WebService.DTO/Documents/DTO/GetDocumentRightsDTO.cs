/*
 * Asks for the rights of the single document named in the Required Item, with no further options.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class GetDocumentRightsDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }
    }
}
