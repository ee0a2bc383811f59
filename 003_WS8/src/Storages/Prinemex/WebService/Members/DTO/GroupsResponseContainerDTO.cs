/*
 * Response container that carries a list of resolved group members alongside the error fields it
 * inherits from ResponseContainerDTO.
 */
using System.Collections.ObjectModel;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Members.DTO
{
    /// <summary>
    /// The list of found groups
    /// </summary>
    [DataContract]
    public class GroupsResponseContainerDTO : ResponseContainerDTO
    {
        public GroupsResponseContainerDTO():base(){
            // Groups starts as an empty collection, so callers can add members at once without
            // first checking for null.
            this.Groups = new Collection<MemberResponseDTO>();
        }
        /// <summary>
        /// MemberResponseDTO list
        /// </summary>
        
        [DataMember]
        public Collection<MemberResponseDTO> Groups {
            get;
            set;
        }
    }
}
