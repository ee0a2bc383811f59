using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Accessors.DTO;

namespace Prinemex.WebService.Indexing.DTO
{
    /// <summary>
    /// Returns important informations aboutg the index process
    /// </summary>
    [DataContract]
    public class IndexingDetailsResponseDTO
    {
        /// <summary>
        /// Indexevent must be send after indexprocess finished
        /// </summary>
        [DataMember]
        public Boolean IndexEventRequired { get; set; }
    }
}
