/*
 * Reply holding one document's details in Item, together with IndexingDetails, on top of
 * ResponseContainerDTO.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Indexing.DTO;
using Prinemex.WebService.Response.DTO;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class DocumentResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public DocumentResponseDTO Item { get; set; }

        [DataMember]
        [Required]
        public IndexingDetailsResponseDTO IndexingDetails { get; set; }

        #region Constructors and Destructors

        /// <summary>
        /// Both members are created here, so a new reply can be filled field by field without null
        /// checks first.
        /// </summary>
        public DocumentResponseContainerDTO()
        {
            Item = new DocumentResponseDTO();
            IndexingDetails = new IndexingDetailsResponseDTO();
        }

        #endregion
    }
}
