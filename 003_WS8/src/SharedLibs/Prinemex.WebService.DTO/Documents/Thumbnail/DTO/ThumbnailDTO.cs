/*
 * Asks for the thumbnail of the single document named in the Required Item; it carries no size or
 * format options.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;

#endregion

namespace Prinemex.WebService.Documents.Thumbnail.DTO
{
    [DataContract]
    public class ThumbnailDTO
    {
        #region Public Properties

        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        #endregion
    }
}
