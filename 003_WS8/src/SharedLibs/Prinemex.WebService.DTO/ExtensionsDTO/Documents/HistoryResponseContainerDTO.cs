/*
 * Reply listing history entries, each a HistoryItemResponseDTO, plus CanAddNewEntries, a flag that
 * defaults to false. It extends ItemResponseContainerDTO.
 */
namespace Prinemex.WebService.Common.DTO
{
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    using Prinemex.WebService.Response.DTO;

    [DataContract]
    public class HistoryResponseContainerDTO : ItemResponseContainerDTO
    {
        [DataMember]
        [Required]
        public Collection<HistoryItemResponseDTO> History { get; set; }

        [DataMember]
        [Required]
        public bool CanAddNewEntries { get; set; }
    }
}
