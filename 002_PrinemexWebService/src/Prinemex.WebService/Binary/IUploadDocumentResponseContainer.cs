/*
 * Upload response: an item response that also carries indexing details for the uploaded item.
 */
using Prinemex.WebService.Common;
using Prinemex.WebService.Indexing;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Binary
{
  public interface IUploadDocumentResponseContainer : IItemResponseContainer
  {
    IIndexingDetails IndexingDetails { get; set; }
  }
}
