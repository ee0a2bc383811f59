/*
 * Download response: an item response extended with a content length and a stream of the document
 * content.
 */
using System;
using System.IO;
using Prinemex.WebService.Common;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Binary
{
  public interface IDownloadDocumentResponseContainer : IItemResponseContainer
  {
    Int64 ContentLength { get; set; }

    Stream Stream { get; set; }
  }
}
