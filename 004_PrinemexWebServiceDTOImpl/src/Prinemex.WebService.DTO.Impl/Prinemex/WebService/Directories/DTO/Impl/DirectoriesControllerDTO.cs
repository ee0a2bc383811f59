/*
 * Adapts the directory controller to DTO-based callers. Each operation maps its incoming DTO, or
 * collection of DTOs, to the controller's parameter interface through MappingManager.Mapper, calls
 * the matching directoriesController method, and maps the result back to a response container DTO.
 * Batch overloads map the whole collection and forward it in one call rather than looping here.
 * Only the two rights methods catch exceptions and turn them into an Error on the returned
 * container; every other method lets mapping or controller exceptions reach the caller. Both
 * injected dependencies are stored once and shared by all calls.
 */
namespace Prinemex.WebService.Directories.DTO.Impl
{
    using System.Collections.ObjectModel;
    using Prinemex.WebService.Binary;
    using Prinemex.WebService.Binary.DTO;
    using Prinemex.WebService.Mapping;
    using Prinemex.WebService.Response;
    using Prinemex.WebService.Response.DTO;
    using Prinemex.WebService.Rights;
    using Prinemex.WebService.Rights.DTO;

    public class DirectoriesControllerDTO : IDirectoriesControllerDTO
    {
        /// <summary>
        /// Domain controller that does the actual directory work; this class only adds type mapping
        /// around it.
        /// </summary>
        private readonly IDirectoriesController directoriesController;
        /// <summary>
        /// Protected, so derived classes can reuse the same mapping setup; its Mapper property is
        /// read again on every call.
        /// </summary>
        protected readonly IMappingManager MappingManager;


        /// <summary>
        /// Stores both dependencies without null checks, so a null argument surfaces only when the
        /// first operation runs.
        /// </summary>
        public DirectoriesControllerDTO(IDirectoriesController directoriesController, IMappingManager mappingManager)
        {
            this.directoriesController = directoriesController;
            this.MappingManager = mappingManager;
        }

        /// <summary>
        /// Creates a single directory
        /// </summary>
        public DirectoryResponseContainerDTO Create(CreateDirectoryDTO parameter)
        {
            // Mapping comes first, so the controller only ever sees ICreateDirectoryParameter, and
            // a mapping failure throws before any directory is created.
            var param = MappingManager.Mapper.Map<ICreateDirectoryParameter>(parameter);
            var response = directoriesController.Create(param);
            return MappingManager.Mapper.Map<DirectoryResponseContainerDTO>(response);
        }


        /// <summary>
        /// Creates multiple directories
        /// </summary>
        public Collection<DirectoryResponseContainerDTO> Create(Collection<CreateDirectoryDTO> parameters)
        {
            // The whole collection is mapped in one call and passed to the controller's batch
            // overload, so per-item handling happens there, not here.
            var param = MappingManager.Mapper.Map<Collection<ICreateDirectoryParameter>>(parameters);
            var response = directoriesController.Create(param);
            return MappingManager.Mapper.Map<Collection<DirectoryResponseContainerDTO>>(response);
        }

        /// <summary>
        /// Deletes a single directory
        /// </summary>
        public DirectoryResponseContainerDTO Delete(DeleteDirectoryDTO parameter)
        {
            // Same map, call, map sequence as Create; exceptions from the delete propagate
            // unchanged.
            var param = MappingManager.Mapper.Map<IDeleteDirectoryParameter>(parameter);
            var response = directoriesController.Delete(param);
            return MappingManager.Mapper.Map<DirectoryResponseContainerDTO>(response);
        }

        /// <summary>
        /// Deletes multiple directories
        /// </summary>
        public Collection<DirectoryResponseContainerDTO> Delete(Collection<DeleteDirectoryDTO> parameters)
        {
            var param = MappingManager.Mapper.Map<Collection<IDeleteDirectoryParameter>>(parameters);
            var response = directoriesController.Delete(param);
            return MappingManager.Mapper.Map<Collection<DirectoryResponseContainerDTO>>(response);
        }

        /// <summary>
        /// Updates a single directory
        /// </summary>
        public DirectoryResponseContainerDTO Update(UpdateDirectoryDTO parameter)
        {
            var param = MappingManager.Mapper.Map<IUpdateDirectoryParameter>(parameter);
            var response = directoriesController.Update(param);
            return MappingManager.Mapper.Map<DirectoryResponseContainerDTO>(response);
        }

        /// <summary>
        /// Updates multiple directories
        /// </summary>
        public Collection<DirectoryResponseContainerDTO> Update(Collection<UpdateDirectoryDTO> parameters)
        {
            var param = MappingManager.Mapper.Map<Collection<IUpdateDirectoryParameter>>(parameters);
            var response = directoriesController.Update(param);
            return MappingManager.Mapper.Map<Collection<DirectoryResponseContainerDTO>>(response);
        }

        /// <summary>
        /// Get Directory details by its Id.
        /// </summary>
        public DirectoryResponseContainerDTO GetDetails(long id)
        {
            // A plain long needs no input mapping, so the id goes straight to the controller and
            // only the response is mapped.
            var response = directoriesController.GetDetails(id);
            return MappingManager.Mapper.Map<DirectoryResponseContainerDTO>(response);
        }

        /// <summary>
        /// Get Directory details by specifying path and attributes that matches the directory
        /// </summary>
        public DirectoryResponseContainerDTO GetDetails(GetDirectoryDetailsDTO parameter)
        {
            var param = MappingManager.Mapper.Map<IDetailDirectoryParameter>(parameter);
            var response = directoriesController.GetDetails(param);
            return MappingManager.Mapper.Map<DirectoryResponseContainerDTO>(response);
        }

        /// <summary>
        /// Get Directory details for collection with specifying path and attributes that matches the directory
        /// </summary>
        public Collection<DirectoryResponseContainerDTO> GetDetails(Collection<GetDirectoryDetailsDTO> parameters)
        {
            var param = MappingManager.Mapper.Map<Collection<IDetailDirectoryParameter>>(parameters);
            var response = directoriesController.GetDetails(param);
            return MappingManager.Mapper.Map<Collection<DirectoryResponseContainerDTO>>(response);
        }

        /// <summary>
        /// Get sub objects, e.g. sub folders, documents, links, compounds.
        /// </summary>
        public Collection<ItemResponseContainerDTO> GetSubObjects(GetSubObjectsDTO parameter)
        {
            var param = MappingManager.Mapper.Map<ISubObjectsParameter>(parameter);
            var response = directoriesController.GetSubObjects(param);
            return MappingManager.Mapper.Map<Collection<ItemResponseContainerDTO>>(response);
        }

        /// <summary>
        /// Moves a directory to another directory
        /// </summary>
        public DirectoryResponseContainerDTO Move(MoveDirectoryDTO parameter)
        {
            var param = MappingManager.Mapper.Map<IMoveDirectoryParameter>(parameter);
            var response = directoriesController.Move(param);
            return MappingManager.Mapper.Map<DirectoryResponseContainerDTO>(response);
        }

        /// <summary>
        /// Batch move: the list is mapped as a whole and passed to the controller's collection
        /// overload.
        /// </summary>
        public Collection<DirectoryResponseContainerDTO> Move(Collection<MoveDirectoryDTO> parameters)
        {
            var param = MappingManager.Mapper.Map<Collection<IMoveDirectoryParameter>>(parameters);
            var response = directoriesController.Move(param);
            return MappingManager.Mapper.Map<Collection<DirectoryResponseContainerDTO>>(response);
        }


        /// <summary>
        /// Copies a directory to another directory
        /// </summary>
        public DirectoryResponseContainerDTO Copy(CopyDirectoryDTO parameter)
        {
            var param = MappingManager.Mapper.Map<ICopyDirectoryParameter>(parameter);
            var response = directoriesController.Copy(param);
            return MappingManager.Mapper.Map<DirectoryResponseContainerDTO>(response);
        }

        /// <summary>
        /// Batch copy, built the same way as the batch move.
        /// </summary>
        public Collection<DirectoryResponseContainerDTO> Copy(Collection<CopyDirectoryDTO> parameters)
        {
            var param = MappingManager.Mapper.Map<Collection<ICopyDirectoryParameter>>(parameters);
            var response = directoriesController.Copy(param);
            return MappingManager.Mapper.Map<Collection<DirectoryResponseContainerDTO>>(response);
        }


        /// <summary>
        /// Returns a container instead of throwing: any exception from mapping the request, reading
        /// the rights or mapping the result is caught. For example, if the controller throws, the
        /// caller gets the container created up front, with Error filled in and the other members
        /// left as its constructor set them.
        /// </summary>
        public DirectoryRightsResponseContainerDTO GetDirectoryRights(GetDirectoryRightsDTO parameter)
        {
            // Created up front so the catch block always has an instance to attach the error to.
            var response = new DirectoryRightsResponseContainerDTO();

            try
            {
                var param = MappingManager.Mapper.Map<IGetDirectoryRightsParameter>(parameter);
                var directory = directoriesController.GetDirectoryRights(param);
                // On success this replaces the placeholder, so the success path and the error path
                // return different instances.
                response = MappingManager.Mapper.Map<DirectoryRightsResponseContainerDTO>(directory);
            }
            catch (System.Exception exc)
            {
                // ErrorCode takes the exception's HResult and Message takes its text; no stack
                // trace or inner exception is copied into the response.
                response.Error = new Errors.DTO.ErrorResponseDTO
                {
                    ErrorCode = exc.HResult,
                    Message = exc.Message
                };
            }

            return response;
        }


        /// <summary>
        /// Follows the same error-capturing pattern as GetDirectoryRights: the rights update is
        /// attempted, and any exception becomes an Error on the container built here.
        /// </summary>
        public DirectoryRightsResponseContainerDTO UpdateDirectoryRights(UpdateDirectoryRightsDTO parameter)
        {
            var response = new DirectoryRightsResponseContainerDTO();

            try
            {
                // If mapping fails, the controller is never called, so no rights change is
                // attempted.
                var param = MappingManager.Mapper.Map<IUpdateDirectoryRightsParameter>(parameter);
                var directory = directoriesController.UpdateDirectoryRights(param);
                response = MappingManager.Mapper.Map<DirectoryRightsResponseContainerDTO>(directory);
            }
            catch (System.Exception exc)
            {
                response.Error = new Errors.DTO.ErrorResponseDTO
                {
                    ErrorCode = exc.HResult,
                    Message = exc.Message
                };
            }

            return response;
        }


        /// <summary>
        /// Several directories go into one zip request. The controller result is mapped inline
        /// without the try/catch used by the rights methods, so failures propagate.
        /// </summary>
        public ZipResponseContainerDTO DownloadBulk(DownloadDirectoriesDTO parameter)
        {
            var param = MappingManager.Mapper.Map<ICreateZipParameter>(parameter);
            return MappingManager.Mapper.Map<ZipResponseContainerDTO>(directoriesController.DownloadBulk(param));
        }


        /// <summary>
        /// A single-directory download maps to IDownloadFolderParameter rather than a zip parameter
        /// and returns its own container type.
        /// </summary>
        public DownloadDirectoryResponseContainerDTO Download(DownloadDirectoryDTO parameter)
        {
            var param = MappingManager.Mapper.Map<IDownloadFolderParameter>(parameter);
            var response = directoriesController.Download(param);
            return MappingManager.Mapper.Map<DownloadDirectoryResponseContainerDTO>(response);
        }
    }

}
