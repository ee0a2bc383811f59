using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Prinemex.WebService.Members.DTO
{
    /// <summary>
    /// A single resolved prinemex member
    /// </summary>
    [DataContract]
    public class MemberResponseDTO
    {
        /// <summary>
        /// Member type: user, group, guest or unknown
        /// </summary>
        [DataMember]
        public MemberTypesDTO MemberType { get; set; }
        
        /// <summary>
        /// prinemex Id for speeding up the member search - >= 0 will be sufficient
        /// </summary>
        [DataMember]
        public Int64 Id { get; set; }

        /// <summary>
        /// Prinemex domain
        /// </summary>
        [DataMember]
        public String Domain { get; set; }
        
        /// <summary>
        /// Name of the prinemex member as string
        /// </summary>
        [DataMember]
        public String Name { get; set; }
        
        /// <summary>
        /// User - only - the full provider specific name!
        /// </summary>
        [DataMember]
        public String FullName { get; set; }
    }
}
