/*
 * Adds a Required HistoryComment string to the single Item inherited from ItemContainerDTO.
 */
namespace Prinemex.WebService.Common.DTO
{
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    [DataContract]
    public class HistoryItemContainerDTO : ItemContainerDTO
    {
        [DataMember]
        [Required]
        public string HistoryComment { get; set; }
    }
}
