/*
 * Returns the thumbnail as a Stream with its ContentLength, both Required, on top of
 * ItemResponseContainerDTO. It has the same shape as DownloadDirectoryResponseContainerDTO.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;

using Prinemex.WebService.Response.DTO;

#endregion

namespace Prinemex.WebService.Documents.Thumbnail.DTO
{
    [DataContract]
    public class ThumbnailResponseContainerDTO : ItemResponseContainerDTO
    {

        #region Public Properties

        [DataMember]
        [Required]
        public long ContentLength { get; set; }
        
        [DataMember]
        [Required]
        public Stream Stream { get; set; }

        #endregion
    }
}
