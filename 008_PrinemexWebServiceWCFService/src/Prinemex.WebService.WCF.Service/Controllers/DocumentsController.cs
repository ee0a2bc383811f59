/*
 * Exposes the document operations as a WCF service and passes every call through unchanged to an
 * injected implementation. Each operation forwards its argument to the method of the same name on
 * the documents delegate and returns that result as is, with no checks or mapping of its own; the
 * one exception is GetBinarySize, which goes to the binary delegate. The class implements both the
 * WCF contract and the implementation interface, so it can stand in wherever either is expected.
 * Most operations come in pairs, one for a single DTO and one for a Collection, and both members
 * of a pair reach the same delegate overload family.
 */
namespace Prinemex.WebService.WCF.Service.Controllers
{
  using System;
  using System.Collections.ObjectModel;

  using Prinemex.WebService.Binary.DTO;
  using Prinemex.WebService.Common.DTO;
  using Prinemex.WebService.Documents.DTO;
  using Prinemex.WebService.Documents.HtmlPreview.DTO;
  using Prinemex.WebService.Documents.Lifecycle.DTO;
  using Prinemex.WebService.Documents.Thumbnail.DTO;
  using Prinemex.WebService.Objects.DTO;

  /// <summary>
  /// PerCall makes WCF build a new controller for every request, so no state survives between
  /// calls. Because the only constructor takes parameters, WCF's default creation cannot build the
  /// controller, and the host must provide an instance provider that supplies both delegates.
  /// </summary>
  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public class DocumentsController : BaseController, WCF.Contracts.Documents.IDocumentsControllerDTO, Documents.DTO.Impl.IDocumentsControllerDTO
  {
    /// <summary>
    /// Receives every document operation except GetBinarySize; it is never null after construction.
    /// </summary>
    private readonly Documents.DTO.Impl.IDocumentsControllerDTO _documentsControllerDTO;
    /// <summary>
    /// Used only by GetBinarySize; it is never null after construction.
    /// </summary>
    private readonly Binary.DTO.Impl.IBinaryControllerDTO _binaryControllerDTO;

    /// <summary>
    /// Both dependencies are required, and neither has a fallback.
    /// </summary>
    public DocumentsController(Documents.DTO.Impl.IDocumentsControllerDTO documentsControllerDTO, Binary.DTO.Impl.IBinaryControllerDTO binaryControllerDTO)
    {
      // A null delegate fails at construction with ArgumentNullException, so the forwarding
      // methods never need their own null checks.
      _documentsControllerDTO = documentsControllerDTO ?? throw new ArgumentNullException(nameof(documentsControllerDTO));
      _binaryControllerDTO = binaryControllerDTO ?? throw new ArgumentNullException(nameof(binaryControllerDTO));
    }

    #region Methods

    /// <summary>
    /// Allowed means the caller is impersonated only if the service authorization behavior turns on
    /// impersonation for all operations; the same option sits on every operation of this
    /// controller.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO Create(CreateDocumentDTO parameter)
    {
      return _documentsControllerDTO.Create(parameter);
    }

    /// <summary>
    /// Batch overload: the whole collection goes to the delegate in one call, and the pairing of
    /// inputs to result containers is up to the delegate.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DocumentResponseContainerDTO> Create(Collection<CreateDocumentDTO> parameters)
    {
      return _documentsControllerDTO.Create(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO Delete(DeleteDocumentDTO parameter)
    {
      return _documentsControllerDTO.Delete(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DocumentResponseContainerDTO> Delete(Collection<DeleteDocumentDTO> parameters)
    {
      return _documentsControllerDTO.Delete(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO Update(UpdateDocumentDTO parameter)
    {
      return _documentsControllerDTO.Update(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DocumentResponseContainerDTO> Update(Collection<UpdateDocumentDTO> parameters)
    {
      return _documentsControllerDTO.Update(parameters);
    }

    /// <summary>
    /// Lookup by bare id. The overload below takes a GetDocumentDetailsDTO instead, and both call
    /// GetDetails on the same delegate.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO GetDetails(long id)
    {
      return _documentsControllerDTO.GetDetails(id);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO GetDetails(GetDocumentDetailsDTO parameter)
    {
      return _documentsControllerDTO.GetDetails(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DocumentResponseContainerDTO> GetDetails(Collection<GetDocumentDetailsDTO> parameters)
    {
      return _documentsControllerDTO.GetDetails(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO Move(MoveDocumentDTO parameter)
    {
      return _documentsControllerDTO.Move(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DocumentResponseContainerDTO> Move(Collection<MoveDocumentDTO> parameters)
    {
      return _documentsControllerDTO.Move(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO Copy(CopyDocumentDTO parameter)
    {
      return _documentsControllerDTO.Copy(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DocumentResponseContainerDTO> Copy(Collection<CopyDocumentDTO> parameters)
    {
      return _documentsControllerDTO.Copy(parameters);
    }

    /// <summary>
    /// UndoCheckOut, Archive, GetVersions, GetHistory and the lock operations all take a
    /// DocumentItemContainerDTO that names the document.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO UndoCheckOut(DocumentItemContainerDTO parameter)
    {
      return _documentsControllerDTO.UndoCheckOut(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DocumentResponseContainerDTO> UndoCheckOut(Collection<DocumentItemContainerDTO> parameters)
    {
      return _documentsControllerDTO.UndoCheckOut(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO Archive(DocumentItemContainerDTO parameter)
    {
      return _documentsControllerDTO.Archive(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DocumentResponseContainerDTO> Archive(Collection<DocumentItemContainerDTO> parameters)
    {
      return _documentsControllerDTO.Archive(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public HtmlPreviewResponseContainerDTO HtmlPreview(HtmlPreviewDTO parameter)
    {
      return _documentsControllerDTO.HtmlPreview(parameter);
    }

    /// <summary>
    /// Returns a collection for a single input item, one container for each version the delegate
    /// returns.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DocumentResponseContainerDTO> GetVersions(DocumentItemContainerDTO parameter)
    {
      return _documentsControllerDTO.GetVersions(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public HistoryResponseContainerDTO GetHistory(DocumentItemContainerDTO parameter)
    {
      return _documentsControllerDTO.GetHistory(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public HistoryResponseContainerDTO AddHistoryEntry(HistoryItemContainerDTO parameter)
    {
      return _documentsControllerDTO.AddHistoryEntry(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public LifecycleResponseContainerDTO GetLifecycleDetails(DocumentItemContainerDTO parameter)
    {
      return _documentsControllerDTO.GetLifecycleDetails(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public ThumbnailResponseContainerDTO Thumbnail(ThumbnailDTO parameter)
    {
      return _documentsControllerDTO.Thumbnail(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentRightsResponseContainerDTO GetDocumentRights(GetDocumentRightsDTO parameter)
    {
      return _documentsControllerDTO.GetDocumentRights(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentRightsResponseContainerDTO UpdateDocumentRights(UpdateDocumentRightsDTO parameter)
    {
      return _documentsControllerDTO.UpdateDocumentRights(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public WorkLockResponseContainerDTO WorkLock(WorkLockDTO parameter)
    {
      return _documentsControllerDTO.WorkLock(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public WorkLockResponseContainerDTO UndoWorkLock(DocumentItemContainerDTO parameter)
    {
      return _documentsControllerDTO.UndoWorkLock(parameter);
    }

    /// <summary>
    /// The parameter is one DownloadDocumentsDTO, not a collection, even though it is named in the
    /// plural, and the result is a ZipResponseContainerDTO.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public ZipResponseContainerDTO DownloadBulk(DownloadDocumentsDTO parameters)
    {
      return _documentsControllerDTO.DownloadBulk(parameters);
    }

    /// <summary>
    /// This is the only operation routed to the binary delegate, yet it still answers with a
    /// DocumentResponseContainerDTO like the document operations.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DocumentResponseContainerDTO GetBinarySize(DocumentItemContainerDTO parameter)
    {
      return _binaryControllerDTO.GetBinarySize(parameter);
    }

    #endregion
  }
}
