/*
 * Adds a serialized Filename to the item data inherited from ItemParameter, for a folder download
 * request.
 */
using System.Runtime.Serialization;

using Prinemex.WebService.Objects;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Directories.Impl
{
    [DataContract()]
    public class DownloadFolderParameter : ItemParameter, IDownloadFolderParameter
    {
        #region IDownloadFolderParameter Members

        [DataMember()]
        public string Filename { get; set; }

        #endregion

    }
}
