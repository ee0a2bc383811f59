/*
 * Extends the version-2 adapter with work-lock operations on directories, using the same map,
 * call, map-back pattern. Because the constructor hands its version-3 controller to the version-2
 * base, that controller also serves the inherited history methods and everything the chain
 * inherits further up.
 */
using AutoMapper;
using System;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Mapping;

namespace Prinemex.WebService.Directories.DTO.Impl
{
    public class DirectoriesControllerDTO3 : DirectoriesControllerDTO2, IDirectoriesControllerDTO3
    {
        /// <summary>
        /// Same controller instance as the one passed to the base, kept under the version-3 type so
        /// WorkLock and UndoWorkLock can be called.
        /// </summary>
        private readonly Prinemex.WebService.Directories.IDirectoriesController3 directoriesController;

        public DirectoriesControllerDTO3
            (
                Prinemex.WebService.Directories.IDirectoriesController3 directoriesController,
                IMappingManager mappingManager
            )
            : base(directoriesController, mappingManager)
        {
            this.directoriesController = directoriesController ?? throw new ArgumentNullException(nameof(directoriesController));
        }

        /// <summary>
        /// Sets a work lock on a directory and returns the controller's response mapped to a DTO.
        /// </summary>
        public WorkLockDirectoryResponseContainerDTO WorkLockDirectory(WorkLockDirectoryDTO parameter)
        {
            IWorkLockDirectoryParameter param = MappingManager.Mapper.Map<IWorkLockDirectoryParameter>(parameter);
            IWorkLockDirectoryResponseContainer response = directoriesController.WorkLock(param);
            return MappingManager.Mapper.Map<WorkLockDirectoryResponseContainerDTO>(response);
        }

        /// <summary>
        /// Releasing a lock takes only an item identity, yet it returns the same response container
        /// type as setting one.
        /// </summary>
        public WorkLockDirectoryResponseContainerDTO UndoWorkLockDirectory(ItemContainerDTO parameter)
        {
            IItemParameter param = MappingManager.Mapper.Map<IItemParameter>(parameter);
            IWorkLockDirectoryResponseContainer response = directoriesController.UndoWorkLock(param);
            return MappingManager.Mapper.Map<WorkLockDirectoryResponseContainerDTO>(response);
        }
    }
}
