using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.Response;
using Swashbuckle.Swagger.Annotations;
using Prinemex.WebService.Directories.DTO;
using Prinemex.WebService.Common.Impl;
using System.Collections.ObjectModel;
using System.Web.Http.Description;
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.WebAPI.Caching;
using Prinemex.WebService.WebAPI.Binary;
using Prinemex.WebService.WebAPI.ActionFilters;
using Prinemex.WebService.Directories.DTO.Impl;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Common.DTO.Impl;
using Prinemex.WebService.Response.DTO;
using Swashbuckle.Examples;
using Prinemex.WebService.WebAPI.ApiExamples.Directories;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// WebAPI for directory related requests.
    /// </summary>
    /// <remarks>
    /// Swagger-attribute generated documentation (via PrinemexServiceDocumentationFilter.cs)
    /// </remarks>
    [WebAPIAuthorize]
    [SwaggerResponse(HttpStatusCode.Unauthorized, "The request could not be authenticated")]
    [SwaggerResponse(HttpStatusCode.Forbidden, "Forbidden")]
    [SwaggerResponse(HttpStatusCode.BadRequest, "Invalid or missing parameters")]
    public sealed class DirectoriesController : BaseController
    {
        #region Private Fields        
        /// <summary>
        /// Every action delegates to this instance. The controller itself only checks GET ids,
        /// picks status codes and maps exceptions for download and work-lock calls.
        /// </summary>
        private readonly IDirectoriesControllerDTO3 directoriesControllerDTO;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of DirectoriesController.
        /// </summary>
        public DirectoriesController(IDirectoriesControllerDTO3 directoriesControllerDTO)
        {
            // Construction fails when the dependency is missing, so no action can ever run against
            // a null DTO layer. The name passed matches the constructor parameter.
            this.directoriesControllerDTO = 
                directoriesControllerDTO ?? 
                throw new ArgumentNullException("directoriesControllerDTO");
        }
        #endregion

        #region Next Level : 8.0

        /// <summary>
        /// API for creating a container containing a sub directory
        /// </summary>
        /// <param name="parameter">structure with the information required to create a sub directory: the parent container, a name,
        /// the options to use for creating the sub container, and a scheme name</param>
        /// <returns>the new sub directory with or without error</returns>
        /// <remarks>
        /// The following options can be set (parameter "Options"):
        /// <p/>CreateRecordDisposed ..................as a disposed record
        /// <p/>IgnorePermission ......................creates the object with all rights ignoring the scheme and the rights of the parent container
        /// <p/>EventMode .............................mode how to process events
        /// <p/>DetailedErrorReturn ...................detailed error return
        /// <p/>Unchecked .............................unchecked creation (obsolete)
        /// <p/>DisableHTMLIndex.......................disables the HTML indexing for the object
        /// <p/>DisableFileFormatIndex.................disables the file type indexing for the object
        /// <p/>DisableTermIndex.......................disables the term indexing for the object
        /// <p/>DisableAcrobatIndex....................disables the Acrobat indexing for the object
        /// <p/>DisableCompoundIndex...................disables the compound indexing for the object
        /// <p/>DisableThumbnailIndex..................disables the thumbnail indexing for the object
        /// <p/>DisableContentIndex....................disables the ocr content indexing for the object, use this option if OCR and data integration are installed
        /// <p/>LocalCreate...............................
        /// <p/>Disable2000Index.......................disables the 2000 index for the object
        /// <p/>DisableIndex...........................disables both (the ocr and the listbased) content indexing for the object, use this option if OCR, data integration and listbased index are installed
        /// <p/>DisableOCRContentIndex.................disables the OCR indexing for the object
        /// <p/>DisableZoneOCR.........................disables the zone OCR indexing for the object, this option needs the above OCR and zone OCR
        /// <p/>LocalOCRIndex..........................two phase indexing, first locally and then in dependence from the pool the OCR queue
        /// </remarks>
        [HttpPost]
        [SwaggerRequestExample(typeof(CreateDirectoryDTO), typeof(CreateDirectoryDTOExample))]
        [ResponseType(typeof(DirectoryResponseContainerDTO))]
        [SwaggerResponseExample(HttpStatusCode.OK, typeof(DirectoryResponseContainerDTOExample))]
        public HttpResponseMessage Create([FromBody] CreateDirectoryDTO parameter)
        {
            // Passes 200 whatever errors the container holds, so callers must read the error from
            // the body. A missing or unparsable JSON body binds to null and is passed on without a
            // check.
            var container = this.directoriesControllerDTO.Create(parameter);
            return CreateResponseMessage(
                this.Request, container, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// API for bulk container create requests
        /// </summary>
        /// <param name="parameters">bulk container structure</param>
        /// <returns>container with or without error, optical volume is an OD-directory only</returns>
        /// <remarks>
        /// The following options can be set (parameter "Options"):
        /// <p/>CreateRecordDisposed ..................as a disposed record
        /// <p/>IgnorePermission ......................creates the object with all rights ignoring the scheme and the rights of the parent container
        /// <p/>EventMode .............................mode how to process events
        /// <p/>DetailedErrorReturn ...................detailed error return
        /// <p/>Unchecked .............................unchecked creation (obsolete)
        /// <p/>DisableHTMLIndex.......................disables the HTML indexing for the object
        /// <p/>DisableFileFormatIndex.................disables the file type indexing for the object
        /// <p/>DisableTermIndex.......................disables the term indexing for the object
        /// <p/>DisableAcrobatIndex....................disables the Acrobat indexing for the object
        /// <p/>DisableCompoundIndex...................disables the compound indexing for the object
        /// <p/>DisableThumbnailIndex..................disables the thumbnail indexing for the object
        /// <p/>DisableContentIndex....................disables the ocr content indexing for the object, use this option if OCR and data integration are installed
        /// <p/>LocalCreate...............................
        /// <p/>Disable2000Index.......................disables the 2000 index for the object
        /// <p/>DisableIndex...........................disables both (the ocr and the listbased) content indexing for the object, use this option if OCR, data integration and listbased index are installed
        /// <p/>DisableOCRContentIndex.................disables the OCR indexing for the object
        /// <p/>DisableZoneOCR.........................disables the zone OCR indexing for the object, this option needs the above OCR and zone OCR
        /// <p/>LocalOCRIndex..........................two phase indexing, first locally and then in dependence from the pool the OCR queue
        /// </remarks>
        [HttpPost]
        [ResponseType(typeof(Collection<DirectoryResponseContainerDTO>))]
        [SwaggerResponseExample(HttpStatusCode.OK, typeof(BulkDirectoryResponseContainerDTOExample))]
        public HttpResponseMessage CreateBulk([FromBody] Collection<CreateDirectoryDTO> parameters)
        {
            // Uses the collection overload of Create. The whole batch gets a single 200, and
            // per-item errors travel inside the returned containers.
            var containers = this.directoriesControllerDTO.Create(parameters);
            return CreateResponseMessage(
                this.Request, containers, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// API for deleting a container
        /// </summary>
        /// <param name="parameter">id of the container to delete, EventMode,
        ///                         due... options and additional admin rights for deletion</param>
        /// <returns>the deleted container with or without error</returns>
        [HttpPost]
        [ResponseType(typeof(DirectoryResponseContainerDTO))]
        public HttpResponseMessage Delete([FromBody] DeleteDirectoryDTO parameter)
        {
            var container = this.directoriesControllerDTO.Delete(parameter);
            return CreateResponseMessage(
                this.Request, container, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// API for bulk delete container requests
        /// </summary>
        /// <param name="parameters">bulk container structure</param>
        /// <returns>container with or without error</returns>
        [HttpPost]
        [ResponseType(typeof(Collection<DirectoryResponseContainerDTO>))]
        public HttpResponseMessage DeleteBulk([FromBody] Collection<DeleteDirectoryDTO> parameters)
        {
            // One 200 for the whole batch; the state of each deletion is in its own container.
            var containers = this.directoriesControllerDTO.Delete(parameters);
            return CreateResponseMessage(
                this.Request, containers, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// API for updating a container
        /// </summary>
        /// <param name="parameter">request parameter: IdentityDTO, Efective date, Expire date,
        ///                         EventMode, due... options and additional admin rights for deletion, due to... and not_until... options</param>
        /// <returns>the updated container with or without error</returns>
        [HttpPost]
        [ResponseType(typeof(DirectoryResponseContainerDTO))]
        public HttpResponseMessage Update([FromBody] UpdateDirectoryDTO parameter)
        {
            var container = this.directoriesControllerDTO.Update(parameter);
            return CreateResponseMessage(
                this.Request, container, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// API for bulk update container requests
        /// </summary>
        /// <param name="parameters">bulk container structure</param>
        /// <returns>container with or without error</returns>
        [HttpPost]
        [ResponseType(typeof(Collection<DirectoryResponseContainerDTO>))]
        public HttpResponseMessage UpdateBulk([FromBody] Collection<UpdateDirectoryDTO> parameters)
        {
            // One 200 for the whole batch; the state of each update is in its own container.
            var containers = this.directoriesControllerDTO.Update(parameters);
            return CreateResponseMessage(
                this.Request, containers, HttpStatusCode.OK, true);
        }
        #endregion

        #region supporting the caching in browers
        /// <summary>
        /// This WebAPI gets container resource from the prinemex object server.
        /// </summary>
        /// <param name="id">It holds the id of the container</param>
        /// <returns>
        /// Result will be a response container object having the information of a container.
        /// </returns>
        [CacheControl(MaxAge = 10)]
        [ResponseType(typeof(DirectoryResponseContainerDTO))]
        [HttpGet]
        public HttpResponseMessage GetDetails([FromUri] long id)
        {
            // Zero and negative ids are rejected here with 400, error code -1 and
            // ErrorType.Parameter. As a result, GetDetails(long) on the DTO layer only ever
            // receives positive ids. The POST overload below has no such guard.
            if (id <= 0)
            {
                return WebApiResponseHelper.CreateErrorResponse(this.Request, HttpStatusCode.BadRequest,
                    "Invalid or missing parameters", -1, ErrorType.Parameter);
            }

            // The GET and POST actions share the name GetDetails and are told apart by verb. GET
            // takes the id from the URI, and POST takes the whole request body. CacheControl
            // MaxAge = 10 lets a client reuse this answer for up to ten seconds, so a change made
            // through Update or Move may not show here until then.
            var container = this.directoriesControllerDTO.GetDetails(id);
            return CreateResponseMessage(
                this.Request, container, HttpStatusCode.OK, true);
        }
        #endregion

        #region NEW in 5.9.0
        /// <summary>
        /// API for getting the default versions of containers.
        /// </summary>
        /// <param name="parameter">Container identity, Sections to load,
        /// Versions to show to create Default version, Flag indicating which
        /// version to use in case of read error.
        /// The list of default containers is filtered by effective date and expiry date of container link,
        /// if the mask does not contain the corresponding sections.
        /// </param>
        /// <returns>Default container with additional information if sections are given, or error information if necessary.</returns>
        [CacheControl(MaxAge = 10)]
        [ResponseType(typeof(DirectoryResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage GetDetails([FromBody] GetDirectoryDetailsDTO parameter)
        {
            // Unlike the GET overload, the parameter is passed on without any check in the
            // controller.
            var container = this.directoriesControllerDTO.GetDetails(parameter);
            return CreateResponseMessage(
                this.Request, container, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// API for getting the default versions of containers in a bulk.
        /// </summary>
        /// <param name="parameters">Container identities, Sections to load,
        /// Versions to show to create Default version, Flag indicating which
        /// version to use in case of read error.
        /// The list of default containers is filtered by effective date and expiry date of container link,
        /// if the mask does not contain the corresponding sections.
        /// </param>
        /// <returns>Default containers with additional information if sections are given, or error information if necessary.</returns>
        [CacheControl(MaxAge = 10)]
        [ResponseType(typeof(Collection<DirectoryResponseContainerDTO>))]
        [HttpPost]
        public HttpResponseMessage GetDetailsBulk([FromBody] Collection<GetDirectoryDetailsDTO> parameters)
        {
            // The bulk result also carries MaxAge = 10, so repeated identical requests may be
            // answered from a client cache for up to ten seconds.
            var containers = this.directoriesControllerDTO.GetDetails(parameters);
            return CreateResponseMessage(
                this.Request, containers, HttpStatusCode.OK, true);
        }
        #endregion


        //Nextlevel 7.2
        /// <summary>
        /// Get sub container and objects in a container
        /// </summary>
        [CacheControl(MaxAge = 10)]
        [ResponseType(typeof(Collection<ItemResponseContainerDTO>))]
        [HttpPost]
        public HttpResponseMessage GetSubObjects([FromBody] GetSubObjectsDTO parameter)
        {
            // The result is a collection of ItemResponseContainerDTO, holding sub containers and
            // other objects. It may be cached for up to ten seconds like the detail calls.
            var containers = this.directoriesControllerDTO.GetSubObjects(parameter);
            return CreateResponseMessage(
                this.Request, containers, HttpStatusCode.OK, true);
        }


        //Nextlevel 7.1.0

        /// <summary>
        /// API for moving a container
        /// </summary>
        /// <param name="parameter">Identity of the container to move and 
        /// the identity of the target directory and the prinemex policies
        /// or options to use for moving a single container.</param>
        /// <returns>The moved container with additional data if necessary, or error information.</returns>
        [ResponseType(typeof(DirectoryResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage Move([FromBody] MoveDirectoryDTO parameter)
        {
            var container = this.directoriesControllerDTO.Move(parameter);
            // Move turns a container error into a 500, while Create, Delete, Update and the detail
            // calls pass 200 whatever the container holds. The container, with its error, is still
            // sent as the body.
            if (container.HasErrors)
            {
                return CreateResponseMessage(
                this.Request, container, HttpStatusCode.InternalServerError, true);
            }
            else
            {
                return CreateResponseMessage(
                this.Request, container, HttpStatusCode.OK, true);
            }
        }

        /// <summary>
        /// This public WebAPI moves multiple containers to  destination container.
        /// </summary>
        /// <param name="parameters">Collection of containers need to be moved to destination container.</param>
        /// <returns>
        /// Result will be a response container object having the moved container information.
        /// </returns>
        [ResponseType(typeof(Collection<DirectoryResponseContainerDTO>))]
        [HttpPost]
        public HttpResponseMessage MoveBulk([FromBody] Collection<MoveDirectoryDTO> parameters)
        {
            var containers = this.directoriesControllerDTO.Move(parameters);
            // The whole bulk response becomes a 500 whenever Utils.HasErrors reports an error for
            // the collection. Every container, including any that succeeded, is still in the body,
            // so callers have to inspect each entry.
            if (Utils.HasErrors(containers))
            {
                return CreateResponseMessage(
                this.Request, containers, HttpStatusCode.InternalServerError, true);
            }
            else
            {
                return CreateResponseMessage(
                this.Request, containers, HttpStatusCode.OK, true);
            }
        }

        /// <summary>
        /// API for copying a directory
        /// </summary>
        /// <param name="parameter">Identity of the container to copy and 
        /// the identity of the target directory and the prinemex policies
        /// or options to use for copying a single container.</param>
        /// <returns>The copied container with or without error</returns>
        /// <remarks>
        /// <p/>CreateRecordDisposed ..................as a disposed record
        /// <p/>IgnorePermission ......................creates the object with all rights ignoring the scheme and the rights of the parent container
        /// <p/>EventMode .............................mode how to process events
        /// <p/>DetailedErrorReturn ...................detailed error return
        /// <p/>Unchecked .............................(obsolete)
        /// <p/>Previous ..............................copy of the previous versions too
        /// </remarks>
        [ResponseType(typeof(DirectoryResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage Copy([FromBody] CopyDirectoryDTO parameter)
        {
            var container = this.directoriesControllerDTO.Copy(parameter);
            // Same status rule as Move: a copy error yields a 500, and the container is still sent
            // as the body.
            if (container.HasErrors)
            {
                return CreateResponseMessage(
                this.Request, container, HttpStatusCode.InternalServerError, true);
            }
            else
            {
                return CreateResponseMessage(
                this.Request, container, HttpStatusCode.OK, true);
            }
        }

        /// <summary>
        /// API for copying a container bulk
        /// </summary>
        /// <param name="parameters">Collection of identities of the container to copy and 
        /// the identity of the target directory and the prinemex policies
        /// or options to use for copying a container.</param>
        /// <returns>Collection of copied containers with or without error</returns>
        /// <remarks>
        /// <p/>CreateRecordDisposed ..................as a disposed record
        /// <p/>IgnorePermission ......................creates the object with all rights ignoring the scheme and the rights of the parent container
        /// <p/>EventMode .............................mode how to process events
        /// <p/>DetailedErrorReturn ...................detailed error return
        /// <p/>Unchecked .............................(obsolete)
        /// <p/>CopyPrevious ..........................copies all previous versions as well
        /// </remarks>
        [ResponseType(typeof(Collection<DirectoryResponseContainerDTO>))]
        [HttpPost]
        public HttpResponseMessage CopyBulk([FromBody] Collection<CopyDirectoryDTO> parameters)
        {
            var containers = this.directoriesControllerDTO.Copy(parameters);
            // Same rule as MoveBulk: one status for the whole batch, with all containers in the
            // body.
            if (Utils.HasErrors(containers))
            {
                return CreateResponseMessage(
                this.Request, containers, HttpStatusCode.InternalServerError, true);
            }
            else
            {
                return CreateResponseMessage(
                this.Request, containers, HttpStatusCode.OK, true);
            }
        }

        /// <summary>
        /// API for container rights
        /// </summary>
        /// <param name="parameter">IdentityDTO</param>
        /// <returns>rights data or error information in <see cref="DirectoryRightsResponseContainerDTO"/></returns>
        [CacheControl(MaxAge = 10)]
        [ResponseType(typeof(DirectoryRightsResponseContainerDTO))]
        [HttpGet]
        public HttpResponseMessage GetDirectoryRights([FromUri] GetDirectoryRightsDTO parameter)
        {
            // The parameter is bound from the query string. The rights answer may be reused by a
            // client for up to ten seconds, so a change made through UpdateDirectoryRights may not
            // appear at once.
            var rightsResponseContainer = this.directoriesControllerDTO.GetDirectoryRights(parameter);
            return CreateResponseMessage(
                this.Request, rightsResponseContainer, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// API for updating container rights
        /// </summary>
        /// <param name="parameter">IdentityDTO, flag 'update for all objects',
        ///                         flag 'update for fornt record',
        ///                         flag 'update all versions',
        ///                         fuid,
        ///                         ugid,
        ///                         permissions to set,
        ///                         – GUID for trustee for take over permission, used for TakePermissions.</param>
        /// <returns>rights data or error information in <see cref="DirectoryRightsResponseContainerDTO"/></returns>
        [ResponseType(typeof(DirectoryRightsResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage UpdateDirectoryRights([FromBody] UpdateDirectoryRightsDTO parameter)
        {
            // Not marked for caching. Errors are returned inside the rights container with status
            // 200.
            var rightsResponseContainer = this.directoriesControllerDTO.UpdateDirectoryRights(parameter);
            return CreateResponseMessage(
                this.Request, rightsResponseContainer, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Download containers as zip
        /// </summary>
        [CacheControl(NoStore = true)]
        [ExposeHeadersFilter("Content-Disposition")]
        [ResponseType(typeof(ZipResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage DownloadBulk([FromBody] DownloadDirectoriesDTO parameter)
        {
            // Unlike Download, the result is a response container sent through the normal response
            // path with 200, not a raw stream. NoStore keeps it out of caches.
            var responseContainer = this.directoriesControllerDTO.DownloadBulk(parameter);
            return CreateResponseMessage(
                this.Request, responseContainer, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// Download container as zip
        /// </summary>
        /// <param name="parameter">IdentityDTO, FlagSet:
        ///                         NoHtmlsearch,
        ///                         NoRowData,
        ///                         NoMetadata,
        ///                         Zip (download as zip),
        ///                         Ole,
        ///                         KeepDate,
        ///                         ConvertWIFF,
        ///                         OmitSubFolders,
        ///                         IgnoreOfflineState,
        ///                         PermissionCheckForTree,
        ///                         SmartDownload</param>
        /// <returns>error information in <see cref="DownloadDirectoryResponseContainerDTO"/></returns>
        [HttpGet]
        [CacheControl(NoStore = true)]
        [ExposeHeadersFilter("Content-Disposition")]
        [ResponseType(typeof(ResponseContainerDTO))]
        public HttpResponseMessage Download([FromUri] DownloadDirectoryDTO parameter)
        {
            // Assigned either at the end of the try block or in the catch block. The early returns
            // never use this variable.
            HttpResponseMessage response = null;
            try
            {
                DownloadDirectoryResponseContainerDTO retValue = this.directoriesControllerDTO.Download(parameter);

                // Errors reported by the download call are answered with 409 Conflict, using the
                // error message and error code from the result. This check runs before the stream
                // is read, so an error result never reaches the download helper. This path returns
                // without throwing, so it skips the logging in the catch block below.
                if (retValue.HasErrors)
                {
                    return WebApiResponseHelper.CreateErrorResponse(this.Request, HttpStatusCode.Conflict, retValue.Error.Message,
                        retValue.Error.ErrorCode, ErrorType.None);
                }
                long? contentLength = retValue.ContentLength;
                Stream stream = retValue.Stream;
                if (stream == null)
                {
                    // A null stream is handled as the requested item not being found. The identity
                    // is mapped from parameter.Item, so the error refers to what the caller asked
                    // for and not to anything in retValue.
                    Prinemex.WebService.Common.Impl.Exceptions.ObjectNotFoundException(Global.MappingManager.Mapper.Map<IWSObjectIdentity>(parameter.Item));
                }

                // The file is sent non-chunked, with retValue.Item.Name passed as its name.
                // CacheControl NoStore on this action keeps the file out of caches.
                response = WebApiDownloadHelper.CreateDownloadResponseNonChunked(this.Request, stream, retValue.Item.Name);
            }
            catch (Exception ex)
            {
                // Every exception escaping the download is logged first. A WebServiceException
                // keeps the status and details it carries. Any other exception becomes a 500 with
                // its message and error code -1.
                Global.Logger.WriteError(ex);

                WebServiceException wEx = ex as WebServiceException;
                if (wEx != null)
                {
                    return WebApiResponseHelper.CreateErrorResponse(this.Request, wEx);
                }

                response = WebApiResponseHelper.CreateErrorResponse(this.Request, HttpStatusCode.InternalServerError, ex.Message,
                    -1, ErrorType.None);
            }
            return response;
        }

        /// <summary>
        /// API for container JobHistory
        /// </summary>
        /// <param name="parameter">IdentityDTO</param>
        /// <returns>history data or error information in <see cref="HistoryResponseContainerDTO"/></returns>
        [CacheControl(MaxAge = 10)]
        [ResponseType(typeof(HistoryResponseContainerDTO))]
        [HttpGet]
        public HttpResponseMessage GetHistory([FromUri] ItemContainerDTO parameter)
        {
            // The history may be served from a client cache for up to ten seconds, so an entry
            // added through AddHistoryEntry may not show immediately.
            var historyResponseContainerDTO = this.directoriesControllerDTO.GetHistory(parameter);
            return CreateResponseMessage(
                this.Request, historyResponseContainerDTO, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// API for adding a container JobHistory entry
        /// </summary>
        /// <param name="parameter">Job history item container: IdentityDTO, JobHistoryItemDTO</param>
        /// <returns>history data or error information in <see cref="HistoryResponseContainerDTO"/></returns>
        [ResponseType(typeof(HistoryResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage AddHistoryEntry([FromBody] HistoryItemContainerDTO parameter)
        {
            // Status is 200 whatever the result holds; errors travel inside the history container.
            var historyResponseContainerDTO = this.directoriesControllerDTO.AddHistoryEntry(parameter);
            return CreateResponseMessage(
                this.Request, historyResponseContainerDTO, HttpStatusCode.OK, true);
        }

        /// <summary>
        /// API for workLockDirectory
        /// </summary>
        /// <param name="parameter">WorkLock container container: IdentityDTO, UserId, Duration, Unit, Reason, WithSubObjects</param>
        /// <returns>Identity data of locked container</returns>
        [ResponseType(typeof(WorkLockDirectoryResponseContainerDTO))]
        [HttpPost]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage WorkLock([FromBody] WorkLockDirectoryDTO parameter)
        {
            try
            {
                // Both the call and the building of the response are inside the try, so a failure
                // in either is mapped to an error response below instead of reaching the
                // framework.
                var workLockResponseContainerDTO = directoriesControllerDTO.WorkLockDirectory(parameter);
                return CreateResponseMessage(
                    this.Request, workLockResponseContainerDTO, HttpStatusCode.OK, true);
            }
            catch (Exception ex)
            {
                Global.Logger.WriteError(ex);

                WebServiceException wEx = ex as WebServiceException;
                if (wEx != null)
                {
                    return WebApiResponseHelper.CreateErrorResponse(this.Request, wEx);
                }

                // Any exception that is not a WebServiceException is logged and reported with
                // ExecuteWebServiceContainerWorkLocked, whatever its actual cause.
                return WebApiResponseHelper.CreateErrorResponse(this.Request, ex, ErrorCodes.ExecuteWebServiceContainerWorkLocked);
            }
        }

        /// <summary>
        /// API for undoWorkLockDirectory
        /// </summary>
        /// <param name="parameter">Undo WorkLock container container: IdentityDTO</param>
        /// <returns>Identity data of undo worklocked container</returns>
        [ResponseType(typeof(WorkLockDirectoryResponseContainerDTO))]
        [HttpPost]
        [CacheControl(NoStore = true)]
        public HttpResponseMessage UndoWorkLock([FromBody] ItemContainerDTO parameter)
        {
            try
            {
                var undoWorkLockResponseContainerDTO = directoriesControllerDTO.UndoWorkLockDirectory(parameter);
                return CreateResponseMessage(
                    this.Request, undoWorkLockResponseContainerDTO, HttpStatusCode.OK, true);
            }
            catch (Exception ex)
            {
                Global.Logger.WriteError(ex);

                WebServiceException wEx = ex as WebServiceException;
                if (wEx != null)
                {
                    return WebApiResponseHelper.CreateErrorResponse(this.Request, wEx);
                }

                // Failures outside WebServiceException use the same work-lock error code as
                // WorkLock. The code alone therefore does not tell a failed lock from a failed
                // undo.
                return WebApiResponseHelper.CreateErrorResponse(this.Request, ex, ErrorCodes.ExecuteWebServiceContainerWorkLocked);
            }
        }
    }
}
