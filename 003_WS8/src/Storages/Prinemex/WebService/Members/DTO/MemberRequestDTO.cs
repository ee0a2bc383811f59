using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Prinemex.WebService.Members.DTO
{
    /// <summary>
    /// A Single prinemex member request.
    /// </summary>
    [DataContract]
    public class MemberRequestDTO
    {
        /// <summary>
        /// prinemex Id for speeding up the member search - >= 0 will be sufficient
        /// </summary>
        [DataMember]
        public Int64 Id { get; set; }

        /// <summary>
        /// MemberType enumeration
        /// </summary>
        [DataMember]
        public MemberTypesDTO MemberType { get; set; }

        /// <summary>
        /// Prinemex domain. Empty string in this member is allowed.
        /// </summary>
        [DataMember]
        public String Domain { get; set; }

        /// <summary>
        /// The identifying name of the prinemex member.
        /// </summary>
        [DataMember]
        public String Name { get; set; }
    }
}
