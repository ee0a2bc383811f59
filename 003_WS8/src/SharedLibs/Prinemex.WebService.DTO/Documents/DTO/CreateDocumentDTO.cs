/*
 * Requests creation of the new document described in the Required Item. CreateFolder is a plain
 * switch that defaults to false, and ResponseDetails defaults to its enum's zero value.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Response;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class CreateDocumentDTO
    {
        [DataMember]
        [Required]
        public NewDocumentDTO Item { get; set; }

        [DataMember]
        public bool CreateFolder { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }
    }
}
