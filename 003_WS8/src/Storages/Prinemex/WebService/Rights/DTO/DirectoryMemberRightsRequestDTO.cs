using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Members.DTO;

namespace Prinemex.WebService.Rights.DTO
{
    /// <summary>
    /// Returns the granted rights of a directory member
    /// </summary>
    [DataContract]
    public class DirectoryMemberRightsRequestDTO {

        public DirectoryMemberRightsRequestDTO()
            : base()
        {
            // Member starts as an empty MemberRequestDTO (Id 0, Domain and Name null), so the
            // Required member is non-null. InheritableDirectoryMemberRightsRequestDTO gets the
            // same default.
            this.Member = new MemberRequestDTO();
        }

        /// <summary>
        /// Id, MemberType, and Name to identify the prinemex member.
        /// </summary>
        [DataMember]
        [Required()]
        public MemberRequestDTO Member { get; set; }

        /// <summary>
        /// Rights privilege enumeration.
        /// </summary>
        [DataMember]
        [Required()]
        public DirectoryRightsDTO Rights { get; set; }


    }
}
