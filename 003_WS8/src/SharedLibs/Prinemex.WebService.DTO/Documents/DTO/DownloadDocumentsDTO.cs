/*
 * Requests several documents at once, listed in the Required Items. IgnoreErrors is optional here,
 * whereas DownloadDirectoriesDTO marks it Required; in both it defaults to false.
 */
#region

using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class DownloadDocumentsDTO
    {
        #region Public Properties

        [DataMember]
        public bool IgnoreErrors { get; set; }

        [DataMember]
        [Required]
        public Collection<IdLocationNameIdentityDTO> Items { get; set; }

        #endregion
    }
}
