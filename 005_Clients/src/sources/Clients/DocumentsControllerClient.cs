using System.Collections.ObjectModel;
using System.ServiceModel;
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Documents.DTO;
using Prinemex.WebService.Documents.DTO.Impl;
using Prinemex.WebService.Documents.HtmlPreview.DTO;
using Prinemex.WebService.Documents.Lifecycle.DTO;
using Prinemex.WebService.Documents.Thumbnail.DTO;
using Prinemex.WebService.WCF.Contracts;

namespace Prinemex.WebService.WCF.Clients.Documents
{
	/// <summary>
	/// The controller client for client/server communication regarding the management of documents.
	/// </summary>
	public class DocumentsControllerClient
		: ClientBase<Contracts.Documents.IDocumentsControllerDTO>, 
		Contracts.Documents.IDocumentsControllerDTO, 
		IDocumentsControllerDTO
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentsControllerClient"/> class.
		/// </summary>
		/// <param name="endpointSettings">The endpoint settings.</param>
		public DocumentsControllerClient
		(
			ServiceEndpointSettings endpointSettings
		) 
			: base
			(
				endpointSettings.EndpointBinding,
				endpointSettings.EndpointAddress
			)
		{
			// Mono passes the contract's known types to the serializer only this way (KnownTypesSerializerOperationBehavior)
			KnownTypesSerializerOperationBehavior.ApplyTo(this.Endpoint.Contract);
		}

		// Implementation of Documents.DTO.Impl.IDocumentsControllerDTO

			/// <summary>
			/// Creates a new document.
			/// </summary>
			/// <remarks>
			/// The name (as well as other properties) is specified in the parameter.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the creation of a document.</param>
			/// <returns>Document details of the document that was created.</returns>
		public DocumentResponseContainerDTO Create
		(
			CreateDocumentDTO parameter
		)
		{
			// Goes through the DTO.Impl interface. The cast fails with InvalidCastException if the
			// channel proxy does not also implement it.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Create
			(
				parameter
			);
		}

			/// <summary>
			/// Creates new documents (bulk operation).
			/// </summary>
			/// <remarks>
			/// The names (as well as other properties) are specified in the parameters.
			/// </remarks>
			/// <param name="parameters">Parameters for/with the creation of documents.</param>
			/// <returns>Document details of the documents that were created.</returns>
		public Collection<DocumentResponseContainerDTO> Create
		(
			Collection<CreateDocumentDTO> parameters
		)
		{
			// One request carries the whole collection. A fault throws here, and no partial result
			// list comes back.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Create
			(
				parameters
			);
		}

			/// <summary>
			/// Deletes a document.
			/// </summary>
			/// <remarks>The identifier is specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for deletion of a document.</param>
			/// <returns>Document details of the document that was deleted.</returns>
		public DocumentResponseContainerDTO Delete
		(
			DeleteDocumentDTO parameter
		)
		{
			// Blocks until the reply arrives or the binding's SendTimeout elapses; the latter
			// raises TimeoutException.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Delete
			(
				parameter
			);
		}

			/// <summary>
			/// Deletes documents (bulk operation).
			/// </summary>
			/// <param name="parameters">Parameters for deletion of documents.</param>
			/// <returns>Document details of the documents that were deleted.</returns>
		public Collection<DocumentResponseContainerDTO> Delete
		(
			Collection<DeleteDocumentDTO> parameters
		)
		{
			// An empty collection still makes a round trip, since nothing here skips the call.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Delete
			(
				parameters
			);
		}

			/// <summary>
			/// Updates the properties of a document.
			/// </summary>
			/// <remarks>The identifier is specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for/with the update of a document.</param>
			/// <returns>Updated properties of the document.</returns>
		public DocumentResponseContainerDTO Update
		(
			UpdateDocumentDTO parameter
		)
		{
			// The parameter is sent as given, without a local check of the identifier.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Update
			(
				parameter
			);
		}

			/// <summary>
			/// Updates the properties of documents (bulk operation).
			/// </summary>
			/// <param name="parameters">Parameters for/with the update of documents.</param>
			/// <returns>Updated properties of the documents.</returns>
		public Collection<DocumentResponseContainerDTO> Update
		(
			Collection<UpdateDocumentDTO> parameters
		)
		{
			// The whole bulk update goes in one message, so its size counts against the receiving
			// side's message size limit.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Update
			(
				parameters
			);
		}

			/// <summary>
			/// Returns the list of details of a document, indexed by its identifier.
			/// </summary>
			/// <remarks>
			/// The result contains all properties of the document regarding its object type
			/// and all attributes of the document with their occurrence, plus supplemental
			/// information for documents, for example the health status code.
			/// </remarks>
			/// <param name="id">Identifier of a document.</param>
			/// <returns>Details of a document.</returns>
		public DocumentResponseContainerDTO GetDetails
		(
			long id
		)
		{
			// This overload takes a value type, so null cannot reach the service through it.
			return ( ( IDocumentsControllerDTO ) this.Channel ).GetDetails
			(
				id
			);
		}

			/// <summary>
			/// Returns the list of details of a document, indexed by its identifier.
			/// </summary>
			/// <remarks>
			/// The result contains all properties of the document regarding its object type
			/// and all attributes of the document with their occurrence, plus supplemental
			/// information for documents, for example the health status code.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the retrieval of a documents details.</param>
			/// <returns>Details of a document.</returns>
		public DocumentResponseContainerDTO GetDetails
		(
			GetDocumentDetailsDTO parameter
		)
		{
			// For callers needing options beyond the identifier. Both overloads reach the same
			// DTO.Impl interface.
			return ( ( IDocumentsControllerDTO ) this.Channel ).GetDetails
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the lists of details of documents, indexed by their identifiers (bulk operation).
			/// </summary>
			/// <remarks>
			/// The result contains all properties of the documents regarding their object types
			/// and all attributes of the documents with their occurrences, plus supplemental
			/// information for documents, for example the health status code.
			/// </remarks>
			/// <param name="parameters">Parameters for/with the retrieval of documents details.</param>
			/// <returns>Details of documents.</returns>
		public Collection<DocumentResponseContainerDTO> GetDetails
		(
			Collection<GetDocumentDetailsDTO> parameters
		)
		{
			// Each entry of the reply is a full response container, as for the single-item
			// overloads.
			return ( ( IDocumentsControllerDTO ) this.Channel ).GetDetails
			(
				parameters
			);
		}

			/// <summary>
			/// Moves a document into a directory (and optionally renames it).
			/// </summary>
			/// <remarks>
			/// The identifier of the document, the identifier of the directory, and,
			/// optionally, the new name of the document are specified in the parameter.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the moving a document.</param>
			/// <returns>The details of the document that was moved.</returns>
		public DocumentResponseContainerDTO Move
		(
			MoveDocumentDTO parameter
		)
		{
			// After a communication error the channel is faulted, and every later call on this
			// client throws until a new client is created.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Move
			(
				parameter
			);
		}

			/// <summary>
			/// Moves documents into a directory (bulk operation).
			/// </summary>
			/// <remarks>
			/// The identifier of the document, the identifier of the directory, and,
			/// optionally, the new name of the document are specified in the parameters.
			/// </remarks>
			/// <param name="parameters">Parameters for/with the moving documents.</param>
			/// <returns>The details of the documents that were moved.</returns>
		public Collection<DocumentResponseContainerDTO> Move
		(
			Collection<MoveDocumentDTO> parameters
		)
		{
			// Bulk move: one round trip for all entries, bounded by a single SendTimeout.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Move
			(
				parameters
			);
		}

			/// <summary>
			/// Copies a document into a directory (and optionally renames it).
			/// </summary>
			/// <remarks>
			/// The identifier of the document, the identifier of the directory, and,
			/// optionally, the new name of the document are specified in the parameter.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the copying a document.</param>
			/// <returns>The details of the document that was copied.</returns>
		public DocumentResponseContainerDTO Copy
		(
			CopyDocumentDTO parameter
		)
		{
			// Uses the channel ClientBase created on first access, shared by all operations of
			// this client.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Copy
			(
				parameter
			);
		}

			/// <summary>
			/// Copies documents into a directory (bulk operation).
			/// </summary>
			/// <remarks>
			/// The identifier of the document, the identifier of the directory, and,
			/// optionally, the new name of the document are specified in the parameters.
			/// </remarks>
			/// <param name="parameters">Parameters for/with the copying documents.</param>
			/// <returns>The details of the documents that were copied.</returns>
		public Collection<DocumentResponseContainerDTO> Copy
		(
			Collection<CopyDocumentDTO> parameters
		)
		{
			// A larger collection lengthens the one call rather than splitting it into several.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Copy
			(
				parameters
			);
		}

			/// <summary>
			/// Undos the checkout of a document or document version (and eventually checkins its document).
			/// </summary>
			/// <remarks>The identifier of the document or document version is specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for/with the undo of a checkout.</param>
			/// <returns>Document details of the document that is not checked out anymore.</returns>
		public DocumentResponseContainerDTO UndoCheckOut
		(
			DocumentItemContainerDTO parameter
		)
		{
			// Takes the same DocumentItemContainerDTO as Archive, GetVersions, GetHistory and
			// GetLifecycleDetails; only the operation differs.
			return ( ( IDocumentsControllerDTO ) this.Channel ).UndoCheckOut
			(
				parameter
			);
		}

			/// <summary>
			/// Undos the checkout of documents or document versions (and eventually checkins their documents) (bulk operation).
			/// </summary>
			/// <remarks>The identifiers of the documents or document versions are specified in the parameters.</remarks>
			/// <param name="parameters">Parameters for/with the undo of checkouts.</param>
			/// <returns>Document details of the documents that are not checked out anymore.</returns>
		public Collection<DocumentResponseContainerDTO> UndoCheckOut
		(
			Collection<DocumentItemContainerDTO> parameters
		)
		{
			// The collection is forwarded unchanged; the client neither reorders nor filters it.
			return ( ( IDocumentsControllerDTO ) this.Channel ).UndoCheckOut
			(
				parameters
			);
		}

			/// <summary>
			/// Archives a document or document version so that its content and the attributes of the version are copied.
			/// </summary>
			/// <remarks>The identifier of the document is specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for archiving a document or document version.</param>
			/// <returns>Document details of the document that was archived.</returns>
		public DocumentResponseContainerDTO Archive
		(
			DocumentItemContainerDTO parameter
		)
		{
			// Synchronous, so the calling thread waits until the service has finished archiving.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Archive
			(
				parameter
			);
		}

			/// <summary>
			/// Archives documents or document versions so that their contents and their attributes are copied (bulk operation).
			/// </summary>
			/// <remarks>The identifiers of the documents are specified in the parameters.</remarks>
			/// <param name="parameters">Parameters for/with the archiving of documents or document versions.</param>
			/// <returns>Document details of the documents that were archived.</returns>
		public Collection<DocumentResponseContainerDTO> Archive
		(
			Collection<DocumentItemContainerDTO> parameters
		)
		{
			// Bulk archive in one request. A fault aborts the whole call with no per-item results.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Archive
			(
				parameters
			);
		}

			/// <summary>
			/// Provides the basis for the presentation of a document via html preview.
			/// </summary>
			/// <remarks>
			/// The result should not be used for archiving or other long-term uses.
			/// Files are located a http.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the http html preview.</param>
			/// <returns>Document details with supplemental HTTP link information.</returns>
		public HtmlPreviewResponseContainerDTO HtmlPreview
		(
			HtmlPreviewDTO parameter
		)
		{
			// The reply is deserialized using the contract's known types, which the constructor
			// adds before the channel exists.
			return ( ( IDocumentsControllerDTO ) this.Channel ).HtmlPreview
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the details of the versions of the document indexed by its identifier.
			/// </summary>
			/// <remarks>The list contains the details of each version.</remarks>
			/// <param name="parameter">Parameter for/with the retrieval of document version details.</param>
			/// <returns>Details of the versions of the document.</returns>
		public Collection<DocumentResponseContainerDTO> GetVersions
		(
			DocumentItemContainerDTO parameter
		)
		{
			// Returns a collection even though one document is named. An empty collection is
			// passed back as received.
			return ( ( IDocumentsControllerDTO ) this.Channel ).GetVersions
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the list of history entries for the document.
			/// </summary>
			/// <remarks>Use FromIndex and ToIndex to set a range of history entries (optional).</remarks>
			/// <param name="parameter">Parameter for/with the retrieval of history entries.</param>
			/// <returns>History of a document.</returns>
		public HistoryResponseContainerDTO GetHistory
		(
			DocumentItemContainerDTO parameter
		)
		{
			// Any range set in the parameter is sent unchecked; the client does not validate it.
			return ( ( IDocumentsControllerDTO ) this.Channel ).GetHistory
			(
				parameter
			);
		}

			/// <summary>
			/// Adds a history entry for the specified document.
			/// </summary>
			/// <remarks>The identifier of the document and a description of the history entry are specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for/with the history entry.</param>
			/// <returns>Result of history entry creation.</returns>
		public HistoryResponseContainerDTO AddHistoryEntry
		(
			HistoryItemContainerDTO parameter
		)
		{
			// Shares its reply type with GetHistory rather than returning only the new entry.
			return ( ( IDocumentsControllerDTO ) this.Channel ).AddHistoryEntry
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the lifecycle details of the document indexed by its identifier.
			/// </summary>
			/// <remarks>The result contains the details of lifecycle items and the lifecycle forms.</remarks>
			/// <param name="parameter">Parameter for/with the retrieval of lifecycles.</param>
			/// <returns>Lifecycle details of a document.</returns>
		public LifecycleResponseContainerDTO GetLifecycleDetails
		(
			DocumentItemContainerDTO parameter
		)
		{
			// The lifecycle items and forms come back in this single reply.
			return ( ( IDocumentsControllerDTO ) this.Channel ).GetLifecycleDetails
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the binary size of the document indexed by its identifier.
			/// </summary>
			/// <remarks>The result is the length in bytes.</remarks>
			/// <param name="parameter">Parameter for document options (and identifier).</param>
			/// <returns>The binary size (bytes length) of the document.</returns>
		public DocumentResponseContainerDTO GetBinarySize
		(
			DocumentItemContainerDTO parameter
		)
		{
			// Called on the contract channel without the cast, so this member comes from the
			// contract interface.
			return this.Channel.GetBinarySize
			(
				parameter
			);
		}

		/// <summary>
		/// Returns the thumbnail response for the document described by the parameter.
		/// </summary>
		public ThumbnailResponseContainerDTO Thumbnail
		(
			ThumbnailDTO parameter
		)
		{
			// Cast to the DTO.Impl interface like the other members, so the member declared there
			// is called.
			return ( ( IDocumentsControllerDTO ) this.Channel ).Thumbnail
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the rights of a specific document.
			/// </summary>
			/// <remarks>The result contains flags that represent the rights.</remarks>
			/// <param name="parameter">Parameter for/with the retrieval of the rights.</param>
			/// <returns>The document rights of the document.</returns>
		public DocumentRightsResponseContainerDTO GetDocumentRights
		(
			GetDocumentRightsDTO parameter
		)
		{
			// The rights arrive as flags in the reply. Nothing on the client side interprets them.
			return ( ( IDocumentsControllerDTO ) this.Channel ).GetDocumentRights
			(
				parameter
			);
		}

			/// <summary>
			/// Updates the document rights.
			/// </summary>
			/// <remarks>The identifier of the document is specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for/with the update of the document rights.</param>
			/// <returns>Document rights of the document that was updated.</returns>
		public DocumentRightsResponseContainerDTO UpdateDocumentRights
		(
			UpdateDocumentRightsDTO parameter
		)
		{
			// Single-message update. On a fault, the exception is the only result the caller
			// receives.
			return ( ( IDocumentsControllerDTO ) this.Channel ).UpdateDocumentRights
			(
				parameter
			);
		}

			/// <summary>
			/// Locks a document for work so other users cannot update the document.
			/// </summary>
			/// <remarks>The identifier of the document is specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for/with the work lock.</param>
			/// <returns>The work lock result and the document details of the document that was worklocked, only in the case of a successful result.</returns>
		public WorkLockResponseContainerDTO WorkLock
		(
			WorkLockDTO parameter
		)
		{
			// The lock state lives on the service. This client keeps no record of it, so
			// UndoWorkLock must identify the document again.
			return ( ( IDocumentsControllerDTO ) this.Channel ).WorkLock
			(
				parameter
			);
		}

			/// <summary>
			/// Undos a worklock.
			/// </summary>
			/// <param name="parameter">Parameter for/with undoing the worklocked document.</param>
			/// <returns>The work lock result and the document details of the document that was worklocked, only in the case of a successful result.</returns>
		public WorkLockResponseContainerDTO UndoWorkLock
		(
			DocumentItemContainerDTO parameter
		)
		{
			// Takes a DocumentItemContainerDTO rather than the WorkLockDTO used to set the lock.
			return ( ( IDocumentsControllerDTO ) this.Channel ).UndoWorkLock
			(
				parameter
			);
		}

			/// <summary>
			/// Downloads multiple documents.
			/// </summary>
			/// <param name="parameters">Document parameter.</param>
			/// <returns>DownloadResponse.</returns>
		public ZipResponseContainerDTO DownloadBulk
		(
			DownloadDocumentsDTO parameters
		)
		{
			// The zipped documents come back in one reply, so their combined size is capped by the
			// binding's MaxReceivedMessageSize.
			return ( ( IDocumentsControllerDTO ) this.Channel ).DownloadBulk
			(
				parameters
			);
		}

	}

	/// <summary>
	/// Has no members. The namespace keeps the repeated name distinct.
	/// </summary>
	internal class NamespaceDoc
	{
	}

}
