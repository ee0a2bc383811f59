/*
 * Requests an update of the existing document in Item. CreateNewVersion and ResponseDetails are
 * optional and default to false and zero.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Response;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class UpdateDocumentDTO
    {
        [DataMember]
        [Required]
        public ExistingDocumentDTO Item { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }
        
        [DataMember]
        public bool CreateNewVersion { get; set; }

        /// <summary>
        /// It is marked InternalUseOnly but is still a data member, so it is serialized like the
        /// rest.
        /// </summary>
        [DataMember]
        [InternalUseOnly]
        public bool AllowIntermediateSave { get; set; }
    }
}
