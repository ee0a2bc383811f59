using Prinemex.WebService.Common;
using Prinemex.WebService.Indexing;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Binary.Impl
{
  /// <summary>
  /// Response container for the upload document webservice operation.
  /// </summary>
  public class UploadDocumentResponseContainer : ItemResponseContainer, IUploadDocumentResponseContainer
  {
    #region IBinaryResponseContainer Members

        /// <summary>
    /// Gets or sets the indexing details.
    /// </summary>
    /// <value>
    /// The indexing details.
    /// </value>
    public IIndexingDetails IndexingDetails { get; set; }

    #endregion
  }
}
