using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Members.DTO;
using Prinemex.WebService.ObjectTypes.DTO;

namespace Prinemex.WebService.ObjectTypes.DTO
{
    /// <summary>
    /// Returns the granted rights of an object type member
    /// </summary>
    [DataContract]
    public class ObjectTypeMemberRightsResponseDTO
    {
        public ObjectTypeMemberRightsResponseDTO():base(){
            // Member starts as an empty MemberResponseDTO (Id 0, Domain and Name null), so the
            // Required member is never null. Rights keeps its enum default until assigned.
            this.Member = new MemberResponseDTO();
        }
        /// <summary>
        /// Id, MemberType, and Name to identify the prinemex member.
        /// </summary>
        [DataMember()]
        [Required()]
        public MemberResponseDTO Member { get; set; }


        /// <summary>
        /// Rights privilege enumeration.
        /// </summary>
        [DataMember()]
        [Required()]
        public ObjectTypeRightsDTO Rights { get; set; }
    }
}
