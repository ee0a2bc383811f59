/*
 * Returns the identity of a user with the standard response envelope: numeric ID, short and full
 * names, and a validity flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Authentication.DTO
{
    internal class NamespaceDoc
    {
    }

    [DataContract]
    public class UserDetailsResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public Int64 UserID { get; set; }

        [DataMember]
        [Required]
        public String UserName { get; set; }

        [DataMember]
        [Required]
        public String FullUserName { get; set; }

        /// <summary>
        /// Reports validity as a field, so a response can describe a user who is not valid.
        /// </summary>
        [DataMember]
        [Required]
        public Boolean IsValidUser { get; set; }
    }
}
