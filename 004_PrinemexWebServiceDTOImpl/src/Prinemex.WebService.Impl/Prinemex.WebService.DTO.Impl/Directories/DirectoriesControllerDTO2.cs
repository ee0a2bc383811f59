/*
 * Adapts the version-2 directory controller to the DTO layer. Each method turns its incoming DTO
 * into the controller's parameter interface through the shared mapper, calls the controller, and
 * maps the returned container back into a DTO. Members not shown come from the base class, which
 * gets the same controller and mapping manager.
 */
using AutoMapper;
using System;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Mapping;

namespace Prinemex.WebService.Directories.DTO.Impl
{
    public class DirectoriesControllerDTO2 : DirectoriesControllerDTO, IDirectoriesControllerDTO2
    {
        /// <summary>
        /// Holds the same controller passed to the base constructor, typed as the version-2
        /// interface so the history calls can be made on it.
        /// </summary>
        private readonly Prinemex.WebService.Directories.IDirectoriesController2 directoriesController;

        public DirectoriesControllerDTO2
            (
                Prinemex.WebService.Directories.IDirectoriesController2 directoriesController,
                IMappingManager mappingManager
            )
            : base(directoriesController, mappingManager)
        {
            // Throws ArgumentNullException on null rather than storing a null controller.
            this.directoriesController = directoriesController ?? throw new ArgumentNullException(nameof(directoriesController));
        }

        /// <summary>
        /// Reads the history of one item identified by the mapped item parameter.
        /// </summary>
        public HistoryResponseContainerDTO GetHistory(ItemContainerDTO parameter)
        {
            IItemParameter param = MappingManager.Mapper
                                                 .Map<IItemParameter>(parameter);
            return MappingManager.Mapper.Map<HistoryResponseContainerDTO>(directoriesController.GetHistory(param));
        }

        /// <summary>
        /// Adds one history entry and returns the same history container type that GetHistory
        /// returns.
        /// </summary>
        public HistoryResponseContainerDTO AddHistoryEntry(HistoryItemContainerDTO parameter)
        {
            IHistoryItemParameter param = MappingManager.Mapper
                                                 .Map<IHistoryItemParameter>(parameter);
            return MappingManager.Mapper.Map<HistoryResponseContainerDTO>(directoriesController.AddHistoryEntry(param));
        }
    }
}
