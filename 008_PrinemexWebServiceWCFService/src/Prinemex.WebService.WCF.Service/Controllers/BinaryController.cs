/*
 * Serves document binary transfer over WCF by translating between the WCF contract DTOs and the
 * inner binary DTOs. Download and Upload first map the request into the inner type and call the
 * injected binary implementation. They then map its response back into the contract type, so the
 * mapping manager needs maps in both directions. GetBinarySize skips mapping and passes the
 * document DTO straight through.
 */
namespace Prinemex.WebService.WCF.Service.Controllers
{
  using Prinemex.WebService.Binary.DTO;
  using Prinemex.WebService.Binary.DTO.Impl;
  using Prinemex.WebService.Common.Impl;
  using Prinemex.WebService.Documents.DTO;
  using Prinemex.WebService.Mapping;

  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public class BinaryController : BaseController, WCF.Contracts.Binary.IBinaryControllerDTO
  {
    private readonly IBinaryControllerDTO _binaryControllerDTO;
    private readonly IMappingManager _mappingManager;

    public BinaryController(IBinaryControllerDTO binaryControllerDTO, IMappingManager mappingManager)
    {
      _binaryControllerDTO = binaryControllerDTO;
      _mappingManager = mappingManager;
    }

    #region Methods

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public WCF.Contracts.Binary.DownloadDocumentResponseContainerDTO Download(WCF.Contracts.Binary.DownloadDocumentDTO parameter)
    {
      var downloadDocumentDTO = _mappingManager.Mapper.Map<DownloadDocumentDTO>(parameter);
      var downloadDocumentResponseContainerDTO = _binaryControllerDTO.Download(downloadDocumentDTO);
      return _mappingManager.Mapper.Map<WCF.Contracts.Binary.DownloadDocumentResponseContainerDTO>(downloadDocumentResponseContainerDTO);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public WCF.Contracts.Binary.UploadDocumentResponseContainerDTO Upload(WCF.Contracts.Binary.UploadDocumentDTO parameter)
    {
      // Only Item, Flags and Stream are copied into a fresh container, so no other value on the
      // incoming parameter reaches the mapper. The stream reference is shared, not duplicated. A
      // null parameter throws here, before any mapping happens.
      var dataContainer = new WCF.Contracts.Binary.UploadDocumentDTO
                 {
                   Item = parameter.Item,
                   Flags = parameter.Flags,
                   Stream = parameter.Stream
                 };

      var uploadParameter = _mappingManager.Mapper.Map<UploadDocumentDTO>(dataContainer);
      var uploadResponse = _binaryControllerDTO.Upload(uploadParameter);
      return _mappingManager.Mapper.Map<WCF.Contracts.Binary.UploadDocumentResponseContainerDTO>(uploadResponse);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO GetBinarySize(DocumentItemContainerDTO parameter)
    {
      return _binaryControllerDTO.GetBinarySize(parameter);
    }
    #endregion
  }
}
