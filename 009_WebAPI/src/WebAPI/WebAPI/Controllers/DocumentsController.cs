using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using Swashbuckle.Swagger.Annotations;
using Newtonsoft.Json;
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.Binary.DTO.Impl;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Common.DTO.Impl;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Documents.DTO;
using Prinemex.WebService.Documents.DTO.Impl;
using Prinemex.WebService.Documents.HtmlPreview.DTO;
using Prinemex.WebService.Documents.Lifecycle.DTO;
using Prinemex.WebService.Documents.Thumbnail.DTO;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.WebAPI.ActionFilters;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.Binary;
using Prinemex.WebService.WebAPI.Caching;
using Prinemex.WebService.WebAPI.Logging;
using Prinemex.WebService.WebAPI.Response;



namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// Describes the document-resource
    /// </summary>
    [WebAPIAuthorize]
    [SwaggerResponse(HttpStatusCode.Unauthorized, "The request could not be authenticated")]
    [SwaggerResponse(HttpStatusCode.Forbidden, "Forbidden")]
    [SwaggerResponse(HttpStatusCode.BadRequest, "Invalid or missing parameters")]
    public sealed class DocumentsController : BaseController
    {
        #region Fields

        private readonly IDocumentsControllerDTO documentsControllerDTO;
        private readonly IBinaryControllerDTO binaryControllerDTO;

        #endregion

        #region Constructor

        /// <summary>
        /// Both services are injected. Document operations go through the first, while binary
        /// content (download, upload, size) goes through the second.
        /// </summary>
        public DocumentsController(IDocumentsControllerDTO documentsControllerDTO,
            IBinaryControllerDTO binaryControllerDTO)
        {
            this.documentsControllerDTO = documentsControllerDTO;
            this.binaryControllerDTO = binaryControllerDTO;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Removes a list of documents from the system
        /// </summary>
        /// <param name="parameter">A list of documents, that need to be removed</param>
        /// <returns>The response of this operation</returns>
        [HttpPost]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage Delete([FromBody]DeleteDocumentDTO parameter)
        {
            // The status is always 200. Any error travels inside the returned container, not in
            // the HTTP status.
            return CreateResponseMessage(Request, documentsControllerDTO.Delete(parameter), HttpStatusCode.OK, true);

        }

        /// <summary>
        /// Removes a list of documents from the system
        /// </summary>
        /// <param name="parameters">A list of documents, that need to be removed</param>
        /// <returns>A list of responses</returns>
        [HttpPost]
        [ResponseType(typeof(Collection<DocumentResponseContainerDTO>))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage DeleteBulk([FromBody]Collection<DeleteDocumentDTO> parameters)
        {
            // The status is always 200, even when single items in the batch fail. Errors are
            // carried per item in the returned collection.
            return CreateResponseMessage(Request, documentsControllerDTO.Delete(parameters), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Creates a new document
        /// </summary>
        /// <param name="parameter">The document, that need to be created</param>
        /// <returns>The response of this operation</returns>
        [HttpPost]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage Create([FromBody]CreateDocumentDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.Create(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Creates a list of documents
        /// </summary>
        /// <param name="parameters">The list documents, that need to be created</param>
        [HttpPost]
        [ResponseType(typeof(Collection<DocumentResponseContainerDTO>))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage CreateBulk([FromBody]Collection<CreateDocumentDTO> parameters)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.Create(parameters), HttpStatusCode.OK, true);
        }
        
        /// <summary>
        /// Updates an existing document
        /// </summary>
        /// <param name="parameter">A reference to the document, that need to be updated</param>
        /// <returns>The response of this operation</returns>
        [HttpPost]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage Update([FromBody]UpdateDocumentDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.Update(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Updates a list of existing documents
        /// </summary>
        /// <param name="parameters">A list references to the documents, that need to be updated</param>
        /// <returns>A list of responses</returns>
        [HttpPost]
        [ResponseType(typeof(Collection<DocumentResponseContainerDTO>))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage UpdateBulk([FromBody]Collection<UpdateDocumentDTO> parameters)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.Update(parameters), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Retrieves the details about a specifed document
        /// </summary>
        /// <param name="id">A reference to the document on which details are returned</param>
        /// <returns>Details of the specified document</returns>
        [HttpGet]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(MaxAge = 10)]
        public HttpResponseMessage GetDetails([FromUri]long id)
        {
            // Only negative ids are rejected here, with 400 and error code -1. An id of 0 is
            // passed on to the service.
            if (id < 0)
            {
                return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.BadRequest, "Invalid or missing parameters", -1, ErrorType.Validation);
            }

            return CreateResponseMessage(Request, documentsControllerDTO.GetDetails(id), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Retrieves the details about a specifed document
        /// </summary>
        /// <param name="parameter">A reference to the document on which details are returned</param>
        /// <returns>Details of the specified document</returns>
        [HttpPost]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(MaxAge = 10)]
        public HttpResponseMessage GetDetails([FromBody]GetDocumentDetailsDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.GetDetails(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Retrieves the details about a list of specifed documents
        /// </summary>
        /// <param name="parameters">A list references to the documents on which details are returned</param>
        /// <returns>Details of the specified documents</returns>
        [HttpPost]
        [ResponseType(typeof(Collection<DocumentResponseContainerDTO>))]
        [CacheControl(MaxAge = 10)]
        public HttpResponseMessage GetDetailsBulk([FromBody]Collection<GetDocumentDetailsDTO> parameters)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.GetDetails(parameters), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Moves a document
        /// </summary>
        /// <param name="parameter">The reference to the document and the destination-folder</param>
        /// <returns>The response of this operation</returns>
        [HttpPost]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage Move([FromBody]MoveDocumentDTO parameter)
        {
            var response = documentsControllerDTO.Move(parameter);
            // A result with errors is sent back with 500 and the full result still in the body, so
            // callers can read the error details.
            if (response.HasErrors)
            {
                return CreateResponseMessage(Request, response, HttpStatusCode.InternalServerError, true);
            }

            return CreateResponseMessage(Request, response, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Moves a list of documents
        /// </summary>
        /// <param name="parameters">A list with references to the documents and their destination-folder</param>
        /// <returns>A list of responses</returns>
        [HttpPost]
        [ResponseType(typeof(Collection<DocumentResponseContainerDTO>))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage MoveBulk([FromBody]Collection<MoveDocumentDTO> parameters)
        {
            var response = documentsControllerDTO.Move(parameters);
            // When Utils.HasErrors reports errors for the collection, the whole batch is sent with
            // 500. The per-item results stay in the body.
            if (Utils.HasErrors(response))
            {
                return CreateResponseMessage(Request, response, HttpStatusCode.InternalServerError, true);
            }

            return CreateResponseMessage(Request, response, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Copies a document
        /// </summary>
        /// <param name="parameter">The reference to the document and the destination-folder</param>
        /// <returns>The response of this operation</returns>
        [HttpPost]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage Copy([FromBody]CopyDocumentDTO parameter)
        {
            var response = documentsControllerDTO.Copy(parameter);
            // A result with errors is sent back with 500 and the full result still in the body.
            if (response.HasErrors)
            {
                return CreateResponseMessage(Request, response, HttpStatusCode.InternalServerError, true);
            }

            return CreateResponseMessage(Request, response, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Copies a list of documents
        /// </summary>
        /// <param name="parameters">A list with references to the documents and their destination-folder</param>
        /// <returns>A list of responses</returns>
        [HttpPost]
        [ResponseType(typeof(Collection<DocumentResponseContainerDTO>))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage CopyBulk([FromBody]Collection<CopyDocumentDTO> parameters)
        {
            var response = documentsControllerDTO.Copy(parameters);
            // When Utils.HasErrors reports errors for the collection, the whole batch is sent with
            // 500 and the per-item results in the body.
            if (Utils.HasErrors(response))
            {
                return CreateResponseMessage(Request, response, HttpStatusCode.InternalServerError, true);
            }

            return CreateResponseMessage(Request, response, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Undoes a checkout for a given document
        /// </summary>
        /// <param name="parameter">The associated document</param>
        /// <returns>The response of this operation</returns>
        [HttpPost]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage UndoCheckOut([FromBody]DocumentItemContainerDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.UndoCheckOut(parameter), HttpStatusCode.OK, true);
        }
        /// <summary>
        /// Undoes a list of checkouts for given documents
        /// </summary>
        /// <param name="parameters">The associated document</param>
        /// <returns>A list of responses</returns>
        [HttpPost]
        [ResponseType(typeof(Collection<DocumentResponseContainerDTO>))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage UndoCheckOutBulk([FromBody]Collection<DocumentItemContainerDTO> parameters)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.UndoCheckOut(parameters), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Archives a given document
        /// </summary>
        /// <param name="parameter">The associated document</param>
        /// <returns>The response of this operation</returns>
        [HttpPost]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage Archive([FromBody]DocumentItemContainerDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.Archive(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Archives a list of given document
        /// </summary>
        /// <param name="parameters">A list of associated documents</param>
        /// <returns>A list of responses</returns>
        [HttpPost]
        [ResponseType(typeof(Collection<DocumentResponseContainerDTO>))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage ArchiveBulk([FromBody]Collection<DocumentItemContainerDTO> parameters)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.Archive(parameters), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Generats HTML representations of  a given document
        /// </summary>
        /// <param name="parameter">The document on which an HTML representation should be generated</param>
        /// <returns>The HTML representation of the associated document</returns>
        [HttpPost]
        [ResponseType(typeof(HtmlPreviewResponseContainerDTO))]
        public HttpResponseMessage HtmlPreview([FromBody]HtmlPreviewDTO parameter)
        {

            // The absolute cache directory is resolved from the application root, so preview files
            // end up under the site's own folder whatever the working directory is.
            parameter.AbsoluteCacheDir = Common.Utils.MapPath(string.Format("~/{0}",ServiceContext.HtmlPreviewsCachePath));

            string htmlPreviewMainTemplate = Global.WebAPIConfiguration.HtmlPreviewMainTemplate;
            // A blank or whitespace-only configured template name falls back to main.html.
            if (string.IsNullOrWhiteSpace(htmlPreviewMainTemplate))
            {
                htmlPreviewMainTemplate = @"main.html";
            }
            // The template name is joined onto the format string before formatting, so the path is
            // ~/{templates path}/{template name}.
            parameter.AbsoluteTemplatePath = Common.Utils.MapPath(string.Format("~/{0}/" + htmlPreviewMainTemplate, ServiceContext.HtmlPreviewTemplatesPath));


            // VirtualPathRoot is "/" when the service runs at the site root. Trimming the trailing
            // slash keeps the prefix free of a doubled slash, because the format below adds its
            // own "/". For example, "/" becomes "" and "/app/" becomes "/app".
            var root = Request.GetConfiguration().VirtualPathRoot.TrimEnd('/');
            string host = string.Empty;
            // A configured ServiceContext.Host takes precedence over the request's Host header.
            // The header is only used when no host is configured.
            if (!string.IsNullOrEmpty(ServiceContext.Host))
            {
                host = ServiceContext.Host;
            }
            else
            {
                host = Request.Headers.Host;
            }
            var url = string.Format("{0}://{1}", Request.RequestUri.Scheme, host);

            // The prefix is {scheme}://{host}{root}/{cache path}. With root "/" trimmed to "", it
            // becomes {scheme}://{host}/{cache path}. The scheme always comes from the incoming
            // request, even when the host is configured.
            parameter.HttpUrlPrefix = string.Format("{0}{1}/{2}", url, root, ServiceContext.HtmlPreviewsCachePath);
            return CreateResponseMessage(Request, documentsControllerDTO.HtmlPreview(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Locks a document until the given date.
        /// </summary>
        /// <param name="parameter">The document to lock and the Expiration-Date.</param>
        /// <returns>The Lock-API returns the lock-information that are currently locking the document.</returns>
        [HttpPost]
        [ResponseType(typeof(WorkLockResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage WorkLock([FromBody]WorkLockDTO parameter)
        {
            HttpResponseMessage response;

            try
            {
                // The lock is requested before any download is attempted. If the download then
                // fails, this method returns 404 and makes no call to release the lock.
                WorkLockResponseContainerDTO responseContainer = documentsControllerDTO.WorkLock(parameter);

                // Without ShouldDownload, the lock information is returned as JSON. With it, the
                // file itself is streamed back instead, and the lock details are not returned.
                if (parameter.ShouldDownload)
                {
                    // Only the item reference is carried over from the lock request, with no
                    // download flags set.
                    DownloadDocumentDTO downloadDTO = new DownloadDocumentDTO()
                    {
                        Item = parameter.Item,
                        Flags = DownloadFlags.None
                    };

                    DownloadDocumentResponseContainerDTO fileResponse = binaryControllerDTO.Download(downloadDTO);

                    // Every download error is reported as 404, whatever its error code. Download
                    // maps the same errors to 404, 403 or 409.
                    if (fileResponse.HasErrors)
                    {
                        return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.NotFound,
                            fileResponse.Error.Message, fileResponse.Error.ErrorCode);
                    }

                    var length = fileResponse.ContentLength;
                    var content = fileResponse.Stream;
                    if (content == null)
                    {
                        Prinemex.WebService.Common.Impl.Exceptions.ObjectNotFoundException(Global.MappingManager.Mapper.Map<IWSObjectIdentity>(parameter.Item));
                    }

                    // The file name comes from the lock response's item, not from the download
                    // response.
                    response = WebApiDownloadHelper.CreateDownloadResponse(Request, content, responseContainer.Item.Name,
                        length);
                }
                else
                {
                    response = CreateResponseMessage(Request, responseContainer, HttpStatusCode.OK, true);
                }
            }
            catch (Exception ex)
            {
                Global.Logger.WriteError(ex);
                if (ex is WebServiceException)
                {
                    response = WebApiResponseHelper.CreateErrorResponse(Request, ex as WebServiceException);
                }
                else
                {
                    response = WebApiResponseHelper.CreateErrorResponse(Request, ex, ErrorCodes.InternalError);
                }
            }

            return response;
        }

        /// <summary>
        /// Undoes the lock on a document.
        /// </summary>
        /// <param name="parameter">The reference to the document which is locked.</param>
        /// <returns>The UndoLock-API returns the lock-information that are currently locking the document.</returns>
        [HttpPost]
        [ResponseType(typeof(WorkLockResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage UndoWorkLock([FromBody]DocumentItemContainerDTO parameter)
        {
            // Exceptions are caught here, logged and turned into an error response, so the caller
            // gets an error body and not an unhandled exception.
            HttpResponseMessage response;

            try
            {
                WorkLockResponseContainerDTO responseContainer = documentsControllerDTO.UndoWorkLock(parameter);

                response = CreateResponseMessage(Request, responseContainer, HttpStatusCode.OK, true);
            }
            catch (Exception ex)
            {
                Global.Logger.WriteError(ex);
                if (ex is WebServiceException)
                {
                    response = WebApiResponseHelper.CreateErrorResponse(Request, ex as WebServiceException);
                }
                else
                {
                    response = WebApiResponseHelper.CreateErrorResponse(Request, ex, ErrorCodes.InternalError);
                }
            }

            return response;
        }

        /// <summary>
        /// Downloades a specified document
        /// </summary>
        /// <param name="parameter">The reference to the document, that need to be downloaded</param>
        [HttpGet]
        [ExposeHeadersFilter("Content-Disposition")]
        [ResponseType(typeof(ResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        [SwaggerResponse(HttpStatusCode.NotFound, "Object not found")]
        public HttpResponseMessage Download([FromUri]DownloadDocumentDTO parameter)
        {
            // Only an exception can leave this null past the try block, and the catch always
            // assigns it.
            HttpResponseMessage response = null;

            try
            {
                long? length;
                length = null;

                DownloadDocumentResponseContainerDTO responseContainer = binaryControllerDTO.Download(parameter);
                if (responseContainer.HasErrors)
                {

                    // Download errors map to status codes by error code: DocumentNotFound gives
                    // 404, NoReadAccess gives 403, and any other code gives 409 Conflict. The
                    // service's message and error code are passed through unchanged in every case.
                    switch (responseContainer.Error.ErrorCode)
                    {
                        case (int)ErrorCodes.DocumentNotFound:
                            return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.NotFound,
                                                 responseContainer.Error.Message, responseContainer.Error.ErrorCode);
                            
                        case (int)ErrorCodes.NoReadAccess:
                            return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.Forbidden,
                                                responseContainer.Error.Message, responseContainer.Error.ErrorCode);

                        default:
                            return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.Conflict,
                            responseContainer.Error.Message, responseContainer.Error.ErrorCode);
                    }
                }

                // ContentLength is passed on as is and may be null.
                length = responseContainer.ContentLength;
                var content = responseContainer.Stream;
                if (content == null)
                {
                    Prinemex.WebService.Common.Impl.Exceptions.ObjectNotFoundException(Global.MappingManager.Mapper.Map<IWSObjectIdentity>(parameter.Item));
                }

                response = WebApiDownloadHelper.CreateDownloadResponse(Request, content, responseContainer.Item.Name, length);
            }
            catch (Exception ex)
            {
                Global.Logger.WriteError(ex);
                if (ex is WebServiceException)
                {
                    response = WebApiResponseHelper.CreateErrorResponse(Request, ex as WebServiceException);
                }
                else
                {
                    response = WebApiResponseHelper.CreateErrorResponse(Request, ex, ErrorCodes.InternalError);
                }
            }

            return response;
        }

        /// <summary>
        /// Uploads the input-stream to a prinemex-document
        /// <example>
        /// Example on how to upload a file via REST
        /// <code lang="json">
        /// {
        ///   "File": "D:\\TestFiles\\Scan.pdf",
        ///   "Item": {
        ///     "Guid": "BA466445-2031-40C8-BE94-50D04B71BBA9"
        ///   }
        /// }
        /// </code>
        /// </example>
        /// </summary>
        [HttpPost]
        [ResponseType(typeof(UploadDocumentResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public async Task<HttpResponseMessage> Upload([FromUri]UploadDocumentDTO parameter)
        {
            UploadDocumentResponseContainerDTO result = null;

            // Only multipart bodies are accepted. Anything else gets 415, and the numeric status
            // code doubles as the error code.
            if (!Request.Content.IsMimeMultipartContent())
            {
                return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.UnsupportedMediaType,
                    "This request is not properly formatted. Please provide multipart/form-data!", Convert.ToInt32(HttpStatusCode.UnsupportedMediaType)
                        );
            }

            Stream stream = null;
            try
            {
                // All parts are buffered in memory before any upload starts, so the whole request
                // body is held at once.
                var multipart = new MultipartMemoryStreamProvider();

                MultipartMemoryStreamProvider json = await Request.Content.ReadAsMultipartAsync(multipart);

                // Each part is uploaded in turn to the same target with the same parameter object.
                // The first failing part ends the request, and result keeps only the last part's
                // outcome.
                foreach (HttpContent ctnt in json.Contents)
                {
                    stream = await ctnt.ReadAsStreamAsync();

                    if (stream != null)
                    {

                        // A part whose stream cannot be read ends the request with 500 and error
                        // code -1.
                        if (!stream.CanRead)
                        {
                            LoggingHelper.Write(Logger, "Can not read the input-stream");
                            return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.InternalServerError,
                                                            "Can not read the input-stream", -1);
                        }

                        // The stream is handed to the upload through the parameter itself, so each
                        // part replaces the previous one's stream.
                        parameter.Stream = stream;
                        result = binaryControllerDTO.Upload(parameter);

                        // An error object whose code is 0 counts as success, so the loop
                        // continues.
                        if (result.Error != null && result.Error.ErrorCode != 0)
                        {
                            var message = "Can't update the specified file with the given stream-data!";
                            // A generic message is used when the service reports an error without
                            // any text.
                            if (!string.IsNullOrEmpty(result.Error.Message))
                            {
                                message = result.Error.Message;
                            }

                            return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.BadRequest,
                                message,
                                result.Error.ErrorCode);
                        }

                    }

                }

            }
            finally
            {
                // Only the stream held when the method leaves is disposed here; this covers the
                // early returns as well.
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            return CreateResponseMessage(Request, result, HttpStatusCode.OK, true);
        }
        /// <summary>
        /// Gets the Bytesize of a Prinemex-Document
        /// </summary>
        [HttpPost]
        [ResponseType(typeof(DocumentResponseContainerDTO))]
        [CacheControl(MaxAge = 10)]
        public HttpResponseMessage GetBinarySize([FromBody]DocumentItemContainerDTO parameter)
        {
            return CreateResponseMessage(Request, binaryControllerDTO.GetBinarySize(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Gets the versions of a Prinemex-Document
        /// </summary>
        [HttpPost]
        [ResponseType(typeof(Collection<DocumentResponseContainerDTO>))]
        [CacheControl(MaxAge = 10)]
        public HttpResponseMessage GetVersions([FromBody]DocumentItemContainerDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.GetVersions(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Gets the Hisotry of a Prinemex-Document
        /// </summary>
        [HttpPost]
        [ResponseType(typeof(HistoryResponseContainerDTO))]
        [CacheControl(MaxAge = 10)]
        public HttpResponseMessage GetHistory([FromBody]DocumentItemContainerDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.GetHistory(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Adds an entry to the Hisotry of a Prinemex-Document
        /// </summary>
        [HttpPost]
        [ResponseType(typeof(HistoryResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage AddHistoryEntry([FromBody]HistoryItemContainerDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.AddHistoryEntry(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Gets the lifecycle details of a document by times the document is
        /// checked in and checked out.
        /// </summary>
        [HttpGet]
        [ResponseType(typeof(LifecycleResponseContainerDTO))]
        [CacheControl(MaxAge = 10)]
        public HttpResponseMessage GetLifecycleDetails([FromUri]DocumentItemContainerDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.GetLifecycleDetails(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Gets the rights for the specified document
        /// </summary>
        /// <param name="parameter">A reference to the document</param>
        /// <returns>The rights of the document</returns>
        [HttpGet]
        [ResponseType(typeof(DocumentRightsResponseContainerDTO))]
        [CacheControl(MaxAge = 10)]
        public HttpResponseMessage GetDocumentRights([FromUri]GetDocumentRightsDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.GetDocumentRights(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Updates the rights of a specified document.
        /// </summary>
        /// <param name="parameter">The document whose rights should be updated</param>
        /// <returns>The updated document rights.</returns>
        [HttpPost]
        [ResponseType(typeof(DocumentRightsResponseContainerDTO))]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage UpdateDocumentRights([FromBody]UpdateDocumentRightsDTO parameter)
        {
            return CreateResponseMessage(Request, documentsControllerDTO.UpdateDocumentRights(parameter), HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Returns the thumbnail of the specified document as PNG. The thumbnail is created, 
        /// if not already there.
        /// </summary>
        /// <param name="parameter">The document identity</param>
        /// <remarks>
        /// This API doesn't return a valid JSON response. It returns the PNG as stream.
        /// If MaxSize is set to zero, the original size is returned.
        /// While MaxSize is given and RespectAspectRatio thumbnail's width and height are resized 
        /// proportionally after largest of them is reached the configured value.
        /// </remarks>
        /// <returns>Thumbnail of the specified document as PNG</returns>
        [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
        [HttpGet]
        [ResponseType(typeof(ThumbnailResponseContainerDTO))]
        public HttpResponseMessage Thumbnail([FromUri]ThumbnailDTO parameter)
        {
            var thumbnailResponse = documentsControllerDTO.Thumbnail(parameter);
            // Any thumbnail error is reported as 409 Conflict, whatever its error code. This
            // method has no exception handling of its own, unlike Download.
            if (thumbnailResponse.HasErrors)
            {
                return WebApiResponseHelper.CreateErrorResponse(Request, HttpStatusCode.Conflict,
                    thumbnailResponse.Error.Message, thumbnailResponse.Error.ErrorCode);
            }

            var length = thumbnailResponse.ContentLength;
            var content = thumbnailResponse.Stream;
            if (content == null)
            {
                Prinemex.WebService.Common.Impl.Exceptions.ObjectNotFoundException(Global.MappingManager.Mapper.Map<IWSObjectIdentity>(parameter.Item));
            }

            // The response body is the image stream itself, not a JSON container.
            return WebApiDownloadHelper.CreateDownloadResponse(Request, content, thumbnailResponse.Item.Name, length, true);
        }

        /// <summary>
        /// Downloads a number of specified documents
        /// </summary>
        /// <param name="parameter">The references to the documents, that need to be downloaded</param>
        [HttpPost]
        [CacheControl(NoStore = true)]
        [ExposeHeadersFilter("Content-Disposition")]
        [ResponseType(typeof(ZipResponseContainerDTO))]
        public HttpResponseMessage DownloadBulk([FromBody]DownloadDocumentsDTO parameter)
        {
            // The result is returned as a normal response container with 200. Any errors travel
            // inside it.
            var downloadResult = documentsControllerDTO.DownloadBulk(parameter);
            return CreateResponseMessage(Request, downloadResult, HttpStatusCode.OK, true);

        }



        #endregion

    }
}
