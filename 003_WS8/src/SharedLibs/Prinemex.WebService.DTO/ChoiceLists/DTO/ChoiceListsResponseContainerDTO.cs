/*
 * Adds a Required ChoiceLists collection to ResponseContainerDTO, so a reply carrying choice lists
 * also carries whatever the base container serializes.
 */
#region

using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response.DTO;

#endregion

namespace Prinemex.WebService.ChoiceLists.DTO
{
    [DataContract]
    public class ChoiceListsResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public Collection<ChoiceListDTO> ChoiceLists { get; set; }
    }
}
