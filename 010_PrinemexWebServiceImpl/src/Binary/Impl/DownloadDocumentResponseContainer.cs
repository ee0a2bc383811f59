using System.IO;
using Prinemex.WebService.Common;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Binary.Impl
{
  /// <summary>
  /// Response container for the download document webservice operation.
  /// </summary>
  public class DownloadDocumentResponseContainer : ItemResponseContainer, IDownloadDocumentResponseContainer
  {
    #region IBinaryResponseContainer Members

    /// <summary>
    /// Response stream of the document.
    /// </summary>
    public Stream Stream { get; set; }

    #endregion

    #region IContentDisposition Members
    /// <summary>
    /// Gets or sets the length of the content.
    /// </summary>
    /// <value>
    /// The length of the content.
    /// </value>
    public long ContentLength { get; set; }

    #endregion
  }
}
