/*
 * Contracts for listing a directory's children and for returning one directory. GetSubObjectsDTO
 * names the parent and narrows the listing by entity kind, filter text, flags and value names.
 * DirectoryResponseContainerDTO wraps a DirectoryResponseDTO with indexing details.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Directories.DTO
{
    [DataContract]
    public class GetSubObjectsDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        /// <summary>
        /// Unset, it holds DocumentAndMap, the enum's zero member.
        /// </summary>
        [DataMember]
        public ItemEntityDTO Entity { get; set; }

        [DataMember]
        public String Filter { get; set; }

        [DataMember]
        public SubObjectFlags Flags { get; set; }

        [DataMember]
        public Collection<String> Values { get; set; }
    }

    [DataContract]
    public class DirectoryResponseContainerDTO : ResponseContainerDTO
    {
        /// <summary>
        /// Creates both required members up front, so a newly built container never has a null Item
        /// or IndexingDetails.
        /// </summary>
        public DirectoryResponseContainerDTO()
            : base()
        {
            Item = new DirectoryResponseDTO();
            IndexingDetails = new Indexing.DTO.IndexingDetailsResponseDTO();
        }

        [DataMember]
        [Required]
        public DirectoryResponseDTO Item { get; set; }

        [DataMember]
        [Required]
        public Indexing.DTO.IndexingDetailsResponseDTO IndexingDetails { get; set; }
    }
}
