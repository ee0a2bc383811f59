/*
 * Adapts the choice-lists service controller for DTO callers: GetChoiceLists takes no input,
 * fetches the lists from the service controller, and maps that result to a
 * ChoiceListsResponseContainerDTO with the mapping manager's mapper.
 */
namespace Prinemex.WebService.ChoiceLists.DTO.Impl
{
    using Prinemex.WebService.Mapping;

    public class ChoiceListsControllerDTO : IChoiceListsControllerDTO
    {
        private readonly IChoiceListsController choiceListsController;

        private readonly IMappingManager _mappingManager;

        public ChoiceListsControllerDTO(
            IChoiceListsController choiceListsController,
            IMappingManager mappingManager)
        {
            this.choiceListsController = choiceListsController;
            _mappingManager = mappingManager;
        }

        public ChoiceListsResponseContainerDTO GetChoiceLists()
        {
            var result = choiceListsController.GetChoiceLists();

            return _mappingManager.Mapper.Map<ChoiceListsResponseContainerDTO>(result);
        }
    }
}
