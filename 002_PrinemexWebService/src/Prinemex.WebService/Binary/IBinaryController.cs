/*
 * Declares a WCF service contract, built on IControllerBase, for downloading and uploading
 * document content and for reading a binary's size. Wire names differ from method names, so
 * clients call "DocumentDownload" and "DocumentUpload".
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Prinemex.WebService.Common;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Members;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Binary
{
  [ServiceContract]
  public interface IBinaryController : IControllerBase
  {
      [OperationContract(Name = "DocumentDownload")]      
      IDownloadDocumentResponseContainer Download(IDownloadParameter parameter);

      [OperationContract(Name = "DocumentUpload")]
      IUploadDocumentResponseContainer Upload(IUploadParameter parameter);

      [OperationContract(Name = "GetBinarySize")]
      IItemResponseContainer GetBinarySize(IWSObjectIdentity parameter);
  }
}
