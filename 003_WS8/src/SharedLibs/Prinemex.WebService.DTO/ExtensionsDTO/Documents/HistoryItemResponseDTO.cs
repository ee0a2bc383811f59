/*
 * One history entry in a reply: when it happened, who created it, the action as a string and its
 * comment. All four are Required, though HistoryDate is a value type and so always holds a value.
 */
namespace Prinemex.WebService.Common.DTO
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    [DataContract]
    public class HistoryItemResponseDTO
    {
        [DataMember]
        [Required]
        public DateTime HistoryDate { get; set; }

        [DataMember]
        [Required]
        public string HistoryCreatorName { get; set; }

        [DataMember]
        [Required]
        public string HistoryAction { get; set; }

        [DataMember]
        [Required]
        public string HistoryComment { get; set; }
    }
}
