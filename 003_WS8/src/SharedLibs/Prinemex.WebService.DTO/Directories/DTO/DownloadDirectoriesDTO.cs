/*
 * Requests the download of several directories at once, each one named in Items. IgnoreErrors is a
 * bool, so its Required mark is met by false as well as by true.
 */
#region

using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response;

#endregion

namespace Prinemex.WebService.Directories.DTO
{
    [DataContract]
    public class DownloadDirectoriesDTO
    {
        #region Public Properties

        [DataMember]
        [Required]
        public bool IgnoreErrors { get; set; }

        [DataMember]
        [Required]
        public Collection<IdLocationNameIdentityDTO> Items { get; set; }

        #endregion

    }
}
