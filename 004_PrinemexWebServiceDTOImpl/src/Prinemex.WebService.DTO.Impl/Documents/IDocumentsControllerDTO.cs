using System.Collections.ObjectModel;
using System.ServiceModel;
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Documents.HtmlPreview.DTO;
using Prinemex.WebService.Documents.Lifecycle.DTO;
using Prinemex.WebService.Documents.Thumbnail.DTO;
using Prinemex.WebService.Objects.DTO;

namespace Prinemex.WebService.Documents.DTO.Impl
{
	/// <summary>
	/// Interface of the documents API.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IDocumentsControllerDTO
	{
		/// <summary>
		/// Creates a new document with the specified attributes and returns its new id.
		/// </summary>
		/// <param name="parameter">Defines a <see cref="CreateDocumentDTO"/> which defines the document to create (name, specific attributes, file, etc.).</param>
		/// <returns>A response container containing the created (new) document.</returns>
		[OperationContract(Name = "Create")]
		DocumentResponseContainerDTO Create(CreateDocumentDTO parameter);

		/// <summary>
		/// Creates new documents with the specified attributes and returns its new ids.
		/// </summary>
		/// <param name="parameters">Defines the <see cref="CreateDocumentDTO"/> entries which defines the documents to create (name, specific attributes, file, etc.).</param>
		/// <returns>A one per document response containers containing the created (new) documents.</returns>
		[OperationContract(Name = "CreateBulk")]
		Collection<DocumentResponseContainerDTO> Create(Collection<CreateDocumentDTO> parameters);

		/// <summary>
		/// Deletes the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document to delete.</param>
		/// <returns>A response container containing the deleted document.</returns>
		[OperationContract(Name = "Delete")]
		DocumentResponseContainerDTO Delete(DeleteDocumentDTO parameter);

		/// <summary>
		/// Deletes the specified documents.
		/// </summary>
		/// <param name="parameters">Defines the documents to delete.</param>
		/// <returns>A one per document response containers containing the deleted documents.</returns>
		[OperationContract(Name = "DeleteBulk")]
		Collection<DocumentResponseContainerDTO> Delete(Collection<DeleteDocumentDTO> parameters);

		/// <summary>
		/// Updates the specified document and returns its id.
		/// </summary>
		/// <param name="parameter">Defines a <see cref="UpdateDocumentDTO"/> which defines the document to update (id, specific attributes, file, etc.).</param>
		/// <returns>A response container containing the document which was updated.</returns>
		[OperationContract(Name = "Update")]
		DocumentResponseContainerDTO Update(UpdateDocumentDTO parameter);

		/// <summary>
		/// Updates the specified documents and returns their ids.
		/// </summary>
		/// <param name="parameters">Defines the <see cref="UpdateDocumentDTO"/> entries which defines the documents to update (id, specific attributes, file, etc.).</param>
		/// <returns>A one per document response containers containing the documents which were updated.</returns>
		[OperationContract(Name = "UpdateBulk")]
		Collection<DocumentResponseContainerDTO> Update(Collection<UpdateDocumentDTO> parameters);

		/// <summary>
		/// Gets the document with the specified id.
		/// </summary>
		/// <param name="id">Defines the id of the document to get.</param>
		/// <returns>A response container containing the document.</returns>
		[OperationContract(Name = "GetDetailsById")]
		DocumentResponseContainerDTO GetDetails(long id);

		/// <summary>
		/// Gets the details of the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document to get the details of.</param>
		/// <returns>A response container containing the document.</returns>
		[OperationContract(Name = "GetDetails")]
		DocumentResponseContainerDTO GetDetails(GetDocumentDetailsDTO parameter);

		/// <summary>
		/// Gets the details of the specified documents.
		/// </summary>
		/// <param name="parameters">Defines the documents to get the details of.</param>
		/// <returns>A one per document result of document response containers.</returns>
		[OperationContract(Name = "GetDetailsBulk")]
		Collection<DocumentResponseContainerDTO> GetDetails(Collection<GetDocumentDetailsDTO> parameters);

		/// <summary>
		/// Moves a document to another location.
		/// </summary>
		/// <param name="parameter">Defines the document to move.</param>
		/// <returns>A response container containing the document which was moved.</returns>
		[OperationContract(Name = "Move")]
		DocumentResponseContainerDTO Move(MoveDocumentDTO parameter);

		/// <summary>
		/// Moves documents to another location.
		/// </summary>
		/// <param name="parameters">Defines the documents to move.</param>
		/// <returns>A one per document response containers containing the documents which were moved.</returns>
		[OperationContract(Name = "MoveBulk")]
		Collection<DocumentResponseContainerDTO> Move(Collection<MoveDocumentDTO> parameters);

		/// <summary>
		/// Copies a document to another location.
		/// </summary>
		/// <param name="parameter">Defines the document to copy.</param>
		/// <returns>A response container containing the document to copy.</returns>
		[OperationContract(Name = "Copy")]
		DocumentResponseContainerDTO Copy(CopyDocumentDTO parameter);

		/// <summary>
		/// Copies documents to another location.
		/// </summary>
		/// <param name="parameters">Defines the documents to copy.</param>
		/// <returns>A one per document response containers containing the documents to copy.</returns>
		[OperationContract(Name = "CopyBulk")]
		Collection<DocumentResponseContainerDTO> Copy(Collection<CopyDocumentDTO> parameters);

		/// <summary>
		/// Undoes checkout for the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document to undo checkout of.</param>
		/// <returns>A response container containing the document.</returns>
		[OperationContract(Name = "UndoCheckOut")]
		DocumentResponseContainerDTO UndoCheckOut(DocumentItemContainerDTO parameter);

		/// <summary>
		/// Undoes checkout for the specified documents.
		/// </summary>
		/// <param name="parameters">Defines the documents to undo checkout of.</param>
		/// <returns>A one per document result of document response containers.</returns>
		[OperationContract(Name = "UndoCheckOutBulk")]
		Collection<DocumentResponseContainerDTO> UndoCheckOut(Collection<DocumentItemContainerDTO> parameters);

		/// <summary>
		/// Archives the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document to archive.</param>
		/// <returns>A response container containing the archived document.</returns>
		[OperationContract(Name = "Archive")]
		DocumentResponseContainerDTO Archive(DocumentItemContainerDTO parameter);

		/// <summary>
		/// Archives the specified documents.
		/// </summary>
		/// <param name="parameters">Defines the documents to archive.</param>
		/// <returns>A one per document response containers containing the archived documents.</returns>
		[OperationContract(Name = "ArchiveBulk")]
		Collection<DocumentResponseContainerDTO> Archive(Collection<DocumentItemContainerDTO> parameters);

		/// <summary>
		/// Gets the html preview of the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document to geet the html preview of.</param>
		/// <returns>A response container containing the html preview.</returns>
		[OperationContract(Name = "HtmlPreview")]
		HtmlPreviewResponseContainerDTO HtmlPreview(HtmlPreviewDTO parameter);

		/// <summary>
		/// Gets the versions of the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document to get the versions of.</param>
		/// <returns>A one per document response containers containing documents of the specified document.</returns>
		[OperationContract(Name = "GetVersions")]
		Collection<DocumentResponseContainerDTO> GetVersions(DocumentItemContainerDTO parameter);

		/// <summary>
		/// Gets the history of the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document to get the history of it.</param>
		/// <returns>A response container containing the history of the specified document.</returns>
		[OperationContract(Name = "GetHistory")]
		HistoryResponseContainerDTO GetHistory(DocumentItemContainerDTO parameter);

		/// <summary>
		/// Adds a history entry for the specified document.
		/// </summary>
		/// <param name="parameter">Defines the history entry to add for the document.</param>
		/// <returns>A response container containing the history of the specified document.</returns>
		[OperationContract(Name = "AddHistoryEntry")]
		HistoryResponseContainerDTO AddHistoryEntry(HistoryItemContainerDTO parameter);

		/// <summary>
		/// Gets the lifecycle details of the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document to get the lifecycle details of.</param>
		/// <returns>A response container containing the lifecycle details of the specified document.</returns>
		[OperationContract(Name = "GetLifecycleDetails")]
		LifecycleResponseContainerDTO GetLifecycleDetails(DocumentItemContainerDTO parameter);

		/// <summary>
		/// Gets the thumbnail of the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document to get the thumbnail from.</param>
		/// <returns>A response container containing the thumbnail of the specified document.</returns>
		[OperationContract(Name = "Thumbnail")]
		ThumbnailResponseContainerDTO Thumbnail(ThumbnailDTO parameter);

		/// <summary>
		/// Gets the rights of the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document item containing the id of the document to get the rights of it.</param>
		/// <returns>A document rights response container.</returns>
		[OperationContract(Name = "GetDocumentRights")]
		DocumentRightsResponseContainerDTO GetDocumentRights(GetDocumentRightsDTO parameter);

		/// <summary>
		/// Updates the document rights of the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document rights containing the id of the document to update the rights of it.</param>
		/// <returns>A document rights response container.</returns>
		[OperationContract(Name = "UpdateDocumentRights")]
		DocumentRightsResponseContainerDTO UpdateDocumentRights(UpdateDocumentRightsDTO parameter);

		/// <summary>
		/// Checks out the specified current version of a document, this also exclusively locks the the document and its current version.
		/// </summary>
		/// <param name="parameter">Defines the document to checkout.</param>
		/// <returns>A response container containing the document which was checked out.</returns>
		[OperationContract(Name = "WorkLock")]
		WorkLockResponseContainerDTO WorkLock(WorkLockDTO parameter);

		/// <summary>
		/// Undo the checkout, this also unlocks the document and its version.
		/// </summary>
		/// <param name="parameter">Defines the document to undoWorlclock.</param>
		/// <returns>A response container containing the document.</returns>
		[OperationContract(Name = "UndoWorkLock")]
		WorkLockResponseContainerDTO UndoWorkLock(DocumentItemContainerDTO parameter);

		/// <summary>
		/// Gets a zip contianing the specified documents.
		/// </summary>
		/// <param name="parameters">Defines the documents to download.</param>
		/// <returns>A zip response container.</returns>
		[OperationContract(Name = "DownloadBulk")]
		ZipResponseContainerDTO DownloadBulk(DownloadDocumentsDTO parameters);
	}
}
