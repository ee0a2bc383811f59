/*
 * Declares the document service contract. Most operations come as a single-item method plus a bulk
 * overload that takes a collection of parameters and returns a collection of item response
 * containers. Previews, thumbnails, history, lifecycle, rights, work locks and zip download have
 * only single forms. Each wire name is fixed through OperationContract Name, so overloads stay
 * distinct. Renaming a C# method leaves what clients call unchanged, while changing a Name changes
 * it.
 */
namespace Prinemex.WebService.Documents
{
	using System.Collections.ObjectModel;
	using System.ServiceModel;
	using System.ServiceModel.Web;

	using Prinemex.WebService.Binary;
	using Prinemex.WebService.Documents.HtmlPreview;
	using Prinemex.WebService.Documents.Lifecycle;
	using Prinemex.WebService.Documents.Thumbnail;
	using Prinemex.WebService.Rights;
	using Prinemex.WebService.Common;
	using Prinemex.WebService.Objects;
	using Prinemex.WebService.Response;

	/// <summary>
	/// This controller works on single or multiple documents, given as paths (URIs), identities or IDs
	/// (in this order of priority).
	/// </summary>
	[ServiceContract]
	public interface IDocumentsController : IControllerBase, ICommonBase
	{
		/// <summary>
		/// Returns an item response container, whereas the directory contract returns the plainer
		/// response container for the same operation.
		/// </summary>
		[OperationContract(Name = "DocumentCreate")]
		IItemResponseContainer Create(ICreateDocumentParameter parameter);
		[OperationContract(Name = "DocumentCreateBulk")]
		Collection<IItemResponseContainer> Create(Collection<ICreateDocumentParameter> parameters);

		[OperationContract(Name = "DocumentDelete")]
		IItemResponseContainer Delete(IDeleteDocumentParameter parameter);
		[OperationContract(Name = "DocumentDeleteBulk")]
		Collection<IItemResponseContainer> Delete(Collection<IDeleteDocumentParameter> parameters);

		[OperationContract(Name = "DocumentUpdate")]
		IItemResponseContainer Update(IUpdateDocumentParameter parameter);
		[OperationContract(Name = "DocumentUpdateBulk")]
		Collection<IItemResponseContainer> Update(Collection<IUpdateDocumentParameter> parameters);

		/// <summary>
		/// Numeric-id lookup beside the parameter-based form, and both return the same container
		/// type.
		/// </summary>
		[OperationContract(Name = "DocumentGetDetailsById")]
		IItemResponseContainer GetDetails(long id);
		[OperationContract(Name = "DocumentGetDetails")]
		IItemResponseContainer GetDetails(IDetailDocumentParameter parameter);
		[OperationContract(Name = "DocumentGetDetailsBulk")]
		Collection<IItemResponseContainer> GetDetails(Collection<IDetailDocumentParameter> parameters);

		[OperationContract(Name = "DocumentMove")]
		IItemResponseContainer Move(IMoveDocumentParameter parameter);
		[OperationContract(Name = "DocumentMoveBulk")]
		Collection<IItemResponseContainer> Move(Collection<IMoveDocumentParameter> parameters);

		[OperationContract(Name = "DocumentCopy")]
		IItemResponseContainer Copy(ICopyDocumentParameter parameter);
		[OperationContract(Name = "DocumentCopyBulk")]
		Collection<IItemResponseContainer> Copy(Collection<ICopyDocumentParameter> parameters);

		/// <summary>
		/// Undo check-out and archive take the plain item parameter, so only an identity is passed.
		/// </summary>
		[OperationContract(Name = "DocumentUndoCheckOut")]
		IItemResponseContainer UndoCheckOut(IItemParameter parameter);
		[OperationContract(Name = "DocumentUndoCheckOutBulk")]
		Collection<IItemResponseContainer> UndoCheckOut(Collection<IItemParameter> parameters);

		[OperationContract(Name = "DocumentArchive")]
		IItemResponseContainer Archive(IItemParameter parameter);
		[OperationContract(Name = "DocumentArchiveBulk")]
		Collection<IItemResponseContainer> Archive(Collection<IItemParameter> parameters);

		[OperationContract(Name = "DocumentHtmlPreview")]
		IHtmlPreviewResponseContainer HtmlPreview(IHtmlPreviewParameter parameter);

		/// <summary>
		/// Takes an identity directly rather than a parameter object, unlike the parameter-object
		/// operations.
		/// </summary>
		[OperationContract(Name = "DocumentGetError")]
		IItemResponseContainer GetError(IWSObjectIdentity parameter);

		/// <summary>
		/// Returns a collection of item containers for a single parameter.
		/// </summary>
		[OperationContract(Name = "GetVersions")]
		Collection<IItemResponseContainer> GetVersions(IItemParameter parameter);

		/// <summary>
		/// The wire names GetHistory, AddHistoryEntry and DownloadBulk also appear in the directory
		/// contracts. They do not clash, because names need to be unique only within one contract.
		/// </summary>
		[OperationContract(Name = "GetHistory")]
		IHistoryResponseContainer GetHistory(IItemParameter parameter);

		[OperationContract(Name = "AddHistoryEntry")]
		IHistoryResponseContainer AddHistoryEntry(IHistoryItemParameter parameter);

		[OperationContract(Name = "GetLifecycleDetails")]
		ILifecycleResponseContainer GetLifecycleDetails(IItemParameter parameter);

		/// <summary>
		/// Thumbnail content comes back as a stream inside the returned container.
		/// </summary>
		[OperationContract(Name = "DocumentThumbnail")]
		IThumbnailResponseContainer Thumbnail(IThumbnailParameter parameter);

		/// <summary>
		/// Rights use the file-rights parameter and container types, not the directory ones.
		/// </summary>
		[OperationContract(Name = "GetDocumentRights")]
		IFileRightsResponseContainer GetDocumentRights(IGetFileRightsParameter parameter);

		[OperationContract(Name = "UpdateDocumentRights")]
		IFileRightsResponseContainer UpdateDocumentRights(IUpdateFileRightsParameter parameter);

		/// <summary>
		/// Unlock needs only the identity and returns the same container type as lock.
		/// </summary>
		[OperationContract(Name = "WorkLock")]
		IWorkLockDocumentResponseContainer WorkLock(IWorkLockDocumentParameter parameter);

		[OperationContract(Name = "WorkUnlock")]
		IWorkLockDocumentResponseContainer UndoWorkLock(IItemParameter parameter);

		[OperationContract(Name = "DownloadBulk")]
		IZipResponseContainer DownloadBulk(ICreateZipParameter parameters);
	}
}
