/*
 * Response container for a directory download, adding a content stream and its length to the item
 * response fields inherited from ItemResponseContainer.
 */
using System.IO;
using Prinemex.WebService.Common;
using Prinemex.WebService.Directories;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Binary.Impl
{
  public class DownloadDirectoryResponseContainer : ItemResponseContainer, IDownloadDirectoryResponseContainer
  {
    public long ContentLength { get; set; }

    /// <summary>
    /// The response stream.
    /// </summary>
    public Stream Stream { get; set; }
  }
}
