namespace Prinemex.WebService.Documents.DTO.Impl
{
    using System;
    using System.Collections.ObjectModel;
    using Common;
    using Common.DTO;
    using Common.DTO.Impl;
    using HtmlPreview.DTO;
    using Lifecycle.DTO;
    using Mapping;
    using Response;
    using Thumbnail.DTO;
    using Prinemex.WebService.Binary.DTO;


    /// <summary>
    /// Implementation of the IDocumentsControllerDTO interface. T his handles all the mapping of contracts.
    /// </summary>
    public class DocumentsControllerDTO : IDocumentsControllerDTO
    {
        /// <summary>
        /// Documents controller
        /// </summary>
        private readonly IDocumentsController documentsController;

        /// <summary>
        /// mapping manager
        /// </summary>
        private readonly IMappingManager mappingManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsControllerDTO"/> class.
        /// </summary>
        /// <param name="documentsController">The documents controller.</param>
        /// <param name="mappingManager">mapping manager</param>
        public DocumentsControllerDTO(IDocumentsController documentsController, IMappingManager mappingManager)
        {
            // Both checks run in the constructor, so every method can use the fields without null
            // checks. A missing dependency fails when the object is built, not on the first
            // request.
            this.documentsController = documentsController ?? throw new ArgumentNullException(nameof(documentsController));
            this.mappingManager = mappingManager ?? throw new ArgumentNullException(nameof(mappingManager));
        }

        /// <summary>
        /// Create new document
        /// </summary>
        /// <param name="parameter">create document parameter</param>
        /// <returns>response document</returns>
        public DocumentResponseContainerDTO Create(CreateDocumentDTO parameter)
        {
            // The mapper needs a map from CreateDocumentDTO to ICreateDocumentParameter. The DTO
            // is never passed to the controller directly.
            var serviceParameter = this.mappingManager.Mapper.Map<ICreateDocumentParameter>(parameter);
            // Explicit type arguments are required because TResult appears only in the return type
            // and cannot be inferred. The controller call has already run before the result is
            // mapped, so if mapping fails, the create has still happened.
            return this.MapResult<IItemResponseContainer, DocumentResponseContainerDTO>(this.documentsController.Create(serviceParameter));
        }

        /// <summary>
        /// Creates a collection of the specified documents.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>
        /// A collection containing all responses for the created documents.
        /// </returns>
        /// <exception cref="CreateDocumentException">One or more documents could not be created.</exception>
        public Collection<DocumentResponseContainerDTO> Create(Collection<CreateDocumentDTO> parameters)
        {
            var serviceParameters = this.mappingManager.Mapper.Map<Collection<ICreateDocumentParameter>>(parameters);
            // Without type arguments this binds to the non-generic MapResult overload. That only
            // works while the controller returns Collection<IItemResponseContainer>.
            return this.MapResult(this.documentsController.Create(serviceParameters));
        }

        /// <summary>
        /// Deletes document.
        /// </summary>
        /// <param name="parameter">parameter</param>
        /// <returns>response document</returns>
        public DocumentResponseContainerDTO Delete(DeleteDocumentDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IDeleteDocumentParameter>(parameter);
            return this.MapResult<IItemResponseContainer, DocumentResponseContainerDTO>(this.documentsController.Delete(serviceParameter));
        }

        /// <summary>
        /// Deletes documents.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>responses</returns>
        public Collection<DocumentResponseContainerDTO> Delete(Collection<DeleteDocumentDTO> parameters)
        {
            var serviceParameters = this.mappingManager.Mapper.Map<Collection<IDeleteDocumentParameter>>(parameters);
            return this.MapResult(this.documentsController.Delete(serviceParameters));
        }

        /// <summary>
        /// Updates the document.
        /// </summary>
        /// <param name="parameter">updated parameter</param>
        /// <returns>document</returns>
        public DocumentResponseContainerDTO Update(UpdateDocumentDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IUpdateDocumentParameter2>(parameter);
            return this.MapResult<IItemResponseContainer, DocumentResponseContainerDTO>(this.documentsController.Update(serviceParameter));
        }

        /// <summary>
        /// Updates the specified documents.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>responses</returns>
        public Collection<DocumentResponseContainerDTO> Update(Collection<UpdateDocumentDTO> parameters)
        {
            // Each DTO is mapped to IUpdateDocumentParameter2, the same target as the single
            // Update. This keeps single and batch updates on one map, and each result is then held
            // as IUpdateDocumentParameter. A null collection throws at the foreach, and an empty
            // one reaches the controller as an empty list.
            Collection<IUpdateDocumentParameter> serviceParameters = new Collection<IUpdateDocumentParameter>();
            foreach (UpdateDocumentDTO dto in parameters)
            {
                serviceParameters.Add(
                    this.mappingManager.Mapper.Map<IUpdateDocumentParameter2>(dto));
            }

            // Elements keep the order of the incoming DTOs, so each response can be matched to its
            // request by position only if the controller also keeps the order.
            return this.MapResult(this.documentsController.Update(serviceParameters));
        }

        /// <summary>
        /// Gets the document details.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>details response</returns>
        public DocumentResponseContainerDTO GetDetails(long id)
        {
            // The id is passed on as given, with no mapping or range check at this layer.
            return this.MapResult<IItemResponseContainer, DocumentResponseContainerDTO>(this.documentsController.GetDetails(id));
        }

        /// <summary>
        /// Gets the document details.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>details response</returns>
        public DocumentResponseContainerDTO GetDetails(GetDocumentDetailsDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IDetailDocumentParameter>(parameter);
            return this.MapResult<IItemResponseContainer, DocumentResponseContainerDTO>(this.documentsController.GetDetails(serviceParameter));
        }

        /// <summary>
        /// Gets the specified documents details.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>
        /// details response
        /// </returns>
        public Collection<DocumentResponseContainerDTO> GetDetails(Collection<GetDocumentDetailsDTO> parameters)
        {
            var serviceParameters = this.mappingManager.Mapper.Map<Collection<IDetailDocumentParameter>>(parameters);
            return this.MapResult(this.documentsController.GetDetails(serviceParameters));
        }

        /// <summary>
        /// Moves the specified document.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// move response
        /// </returns>
        public DocumentResponseContainerDTO Move(MoveDocumentDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IMoveDocumentParameter>(parameter);
            return this.MapResult<IItemResponseContainer, DocumentResponseContainerDTO>(this.documentsController.Move(serviceParameter));
        }

        /// <summary>
        /// Moves the specified document.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>
        /// move response
        /// </returns>
        public Collection<DocumentResponseContainerDTO> Move(Collection<MoveDocumentDTO> parameters)
        {
            var serviceParameters = this.mappingManager.Mapper.Map<Collection<IMoveDocumentParameter>>(parameters);
            return this.MapResult(this.documentsController.Move(serviceParameters));
        }

        /// <summary>
        /// Copies the specified document.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// copy response
        /// </returns>
        public DocumentResponseContainerDTO Copy(CopyDocumentDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<ICopyDocumentParameter>(parameter);
            return this.MapResult<IItemResponseContainer, DocumentResponseContainerDTO>(this.documentsController.Copy(serviceParameter));
        }

        /// <summary>
        /// Copies the specified documents.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>
        /// responses
        /// </returns>
        public Collection<DocumentResponseContainerDTO> Copy(Collection<CopyDocumentDTO> parameters)
        {
            var serviceParameters = this.mappingManager.Mapper.Map<Collection<ICopyDocumentParameter>>(parameters);
            // Explicit type arguments send this to the generic MapResult instead of the collection
            // overload. The target type is the same Collection<DocumentResponseContainerDTO>, so
            // the result matches the other batch methods.
            return this.MapResult<Collection<IItemResponseContainer>, Collection<DocumentResponseContainerDTO>>(this.documentsController.Copy(serviceParameters));
        }

        /// <summary>
        /// Undoes the check out.
        /// </summary>
        /// <param name="parameter">Undo parameter</param>
        /// <returns>
        /// undo response
        /// </returns>
        public DocumentResponseContainerDTO UndoCheckOut(DocumentItemContainerDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IItemParameter>(parameter);
            return this.MapResult<IItemResponseContainer, DocumentResponseContainerDTO>(this.documentsController.UndoCheckOut(serviceParameter));
        }

        /// <summary>
        /// Undoes the check out.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>
        /// undo responses
        /// </returns>
        public Collection<DocumentResponseContainerDTO> UndoCheckOut(Collection<DocumentItemContainerDTO> parameters)
        {
            var serviceParameters = this.mappingManager.Mapper.Map<Collection<IItemParameter>>(parameters);
            return this.MapResult(this.documentsController.UndoCheckOut(serviceParameters));
        }

        /// <summary>
        /// Archives the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>archive response</returns>
        public DocumentResponseContainerDTO Archive(DocumentItemContainerDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IItemParameter>(parameter);
            return this.MapResult<IItemResponseContainer, DocumentResponseContainerDTO>(this.documentsController.Archive(serviceParameter));
        }

        /// <summary>
        /// Archives the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>responses</returns>
        public Collection<DocumentResponseContainerDTO> Archive(Collection<DocumentItemContainerDTO> parameters)
        {
            var serviceParameters = this.mappingManager.Mapper.Map<Collection<IItemParameter>>(parameters);
            return this.MapResult(this.documentsController.Archive(serviceParameters));
        }

        /// <summary>
        /// Gets the versions of the indicated document.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// all document versions with all properties.
        /// </returns>
        public Collection<DocumentResponseContainerDTO> GetVersions(DocumentItemContainerDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IItemParameter>(parameter);
            return this.MapResult(this.documentsController.GetVersions(serviceParameter));
        }

        /// <summary>
        /// Starts the conversion.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// converting response
        /// </returns>
        public HtmlPreviewResponseContainerDTO HtmlPreview(HtmlPreviewDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<HtmlPreview.IHtmlPreviewParameter2>(parameter);
            // This maps directly instead of through MapResult. The preview response type differs
            // from IItemResponseContainer, so the item overloads do not apply.
            return this.mappingManager.Mapper.Map<HtmlPreviewResponseContainerDTO>(this.documentsController.HtmlPreview(serviceParameter));
        }

        /// <summary>
        /// Gets the history.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>history response container</returns>
        public HistoryResponseContainerDTO GetHistory(DocumentItemContainerDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IItemParameter>(parameter);
            return this.mappingManager.Mapper.Map<HistoryResponseContainerDTO>(this.documentsController.GetHistory(serviceParameter));
        }

        /// <summary>
        /// Adds an history entry.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// history response container
        /// </returns>
        public HistoryResponseContainerDTO AddHistoryEntry(HistoryItemContainerDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IHistoryItemParameter>(parameter);
            return this.mappingManager.Mapper.Map<HistoryResponseContainerDTO>(this.documentsController.AddHistoryEntry(serviceParameter));
        }

        /// <summary>
        /// Gets the lifecycle details.
        /// </summary>
        /// <param name="parameter">lifecycle details parameter</param>
        /// <returns>details container</returns>
        public LifecycleResponseContainerDTO GetLifecycleDetails(DocumentItemContainerDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<IItemParameter>(parameter);
            // The lifecycle response has its own container type, so both type arguments name it
            // explicitly.
            return this.MapResult<Lifecycle.ILifecycleResponseContainer, LifecycleResponseContainerDTO>(this.documentsController.GetLifecycleDetails(serviceParameter));
        }

        /// <summary>
        /// Thumbnails the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>thumbnail</returns>
        public ThumbnailResponseContainerDTO Thumbnail(ThumbnailDTO parameter)
        {
            var serviceParameter = this.mappingManager.Mapper.Map<Documents.Thumbnail.IThumbnailParameter>(parameter);
            return this.mappingManager.Mapper.Map<ThumbnailResponseContainerDTO>(this.documentsController.Thumbnail(serviceParameter));
        }

        /// <summary>
        /// Gets the document rights.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// file rights response  
        /// </returns>
        public DocumentRightsResponseContainerDTO GetDocumentRights(GetDocumentRightsDTO parameter)
        {
            // The container is created before the try so the catch always has an object to attach
            // Error to. Unlike most methods here, rights failures are returned in the response and
            // never thrown.
            DocumentRightsResponseContainerDTO responseContainer = new DocumentRightsResponseContainerDTO();

            try
            {
                var serviceParameter = this.mappingManager.Mapper.Map<Rights.IGetFileRightsParameter>(parameter);
                var serviceResult = this.documentsController.GetDocumentRights(serviceParameter);
                // This assignment replaces the pre-made container only when mapping succeeds. If
                // the controller call or a mapping step throws, the caller gets the empty
                // container with only Error set.
                responseContainer = this.mappingManager.Mapper.Map<DocumentRightsResponseContainerDTO>(serviceResult);
            }
            catch (Exception ex)
            {
                // ErrorCode carries the exception's HResult and Message its text. All other
                // members of the container stay at their defaults.
                responseContainer.Error = new Errors.DTO.ErrorResponseDTO()
                {
                    ErrorCode = ex.HResult,
                    Message = ex.Message
                };
            }

            return responseContainer;
        }

        /// <summary>
        /// Updates the document rights.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// response container
        /// </returns>
        public DocumentRightsResponseContainerDTO UpdateDocumentRights(UpdateDocumentRightsDTO parameter)
        {
            // This follows the same pattern as GetDocumentRights: an empty container first,
            // replaced on success, or given an Error on any exception.
            DocumentRightsResponseContainerDTO responseContainer = new DocumentRightsResponseContainerDTO();

            try
            {
                var serviceParameter = this.mappingManager.Mapper.Map<Rights.IUpdateFileRightsParameter>(parameter);
                var serviceResult = this.documentsController.UpdateDocumentRights(serviceParameter);
                // If this mapping throws after the controller call, the rights update has already
                // run but the response reports an error.
                responseContainer = this.mappingManager.Mapper.Map<DocumentRightsResponseContainerDTO>(serviceResult);
            }
            catch (Exception ex)
            {
                // Every exception type is folded into Error here, including argument and mapping
                // failures, so nothing propagates to the caller.
                responseContainer.Error = new Errors.DTO.ErrorResponseDTO()
                {
                    ErrorCode = ex.HResult,
                    Message = ex.Message
                };
            }

            return responseContainer;
        }

        /// <summary>
        /// Maps the result.
        /// </summary>
        /// <typeparam name="T">response type</typeparam>
        /// <typeparam name="TResult">mapping result</typeparam>
        /// <param name="serviceResult">service result</param>
        /// <returns>container</returns>
        private TResult MapResult<T, TResult>(T serviceResult)
        {
            // Callers must name TResult, since it cannot be inferred from the argument. Batch and
            // single results share this one mapper.
            return this.mappingManager.Mapper.Map<TResult>(serviceResult);
        }

        /// <summary>
        /// Maps the result.
        /// </summary>
        /// <param name="serviceResult">The service result.</param>
        /// <returns>
        /// container
        /// </returns>
        private Collection<DocumentResponseContainerDTO> MapResult(Collection<IItemResponseContainer> serviceResult)
        {
            // Overload resolution prefers this version whenever the argument is exactly
            // Collection<IItemResponseContainer> and no type arguments are given.
            return this.mappingManager.Mapper.Map<Collection<DocumentResponseContainerDTO>>(serviceResult);
        }

        /// <summary>
        /// Locks the document for working on it. Other people can view it, but can't modify it.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Response container with a value for OperationResultDTO and Document objekt.</returns>
        public WorkLockResponseContainerDTO WorkLock(WorkLockDTO parameter)
        {
            var param = this.mappingManager.Mapper.Map<IWorkLockDocumentParameter>(parameter);
            // Exceptions are not caught here, unlike the rights methods. The controller call runs
            // before mapping, so a mapping failure does not undo the lock request.
            var responseContainer = this.documentsController.WorkLock(param);
            var map = this.mappingManager.Mapper.Map<WorkLockResponseContainerDTO>(responseContainer);
            return map;
        }

        /// <summary>
        /// Undoes the work lock.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Response container with a value for OperationResultDTO and Document objekt.</returns>
        public WorkLockResponseContainerDTO UndoWorkLock(DocumentItemContainerDTO parameter)
        {
            var param = this.mappingManager.Mapper.Map<IItemParameter>(parameter);
            // The same order as WorkLock applies: the undo has already been sent to the controller
            // before the response is mapped.
            var responseContainer = this.documentsController.UndoWorkLock(param);
            var map = this.mappingManager.Mapper.Map<WorkLockResponseContainerDTO>(responseContainer);
            return map;
        }

        /// <summary>
        /// Downloads the bulk.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Container with Zip object and resultDTO.</returns>
        public ZipResponseContainerDTO DownloadBulk(DownloadDocumentsDTO parameter)
        {
            // The Items collection of DownloadDocumentsDTO is checked by CreateZipDTOValidator,
            // not here. This method maps whatever it is given.
            var param = this.mappingManager.Mapper.Map<Binary.ICreateZipParameter>(parameter);
            var responseContainer = this.documentsController.DownloadBulk(param);
            var map = this.mappingManager.Mapper.Map<ZipResponseContainerDTO>(responseContainer);
            return map;
        }
    }
}
