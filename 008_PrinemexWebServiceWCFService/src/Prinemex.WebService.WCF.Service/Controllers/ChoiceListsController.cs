/*
 * Exposes choice-list retrieval as a per-call WCF service by returning whatever the injected inner
 * choice-lists implementation produces.
 */
namespace Prinemex.WebService.WCF.Service.Controllers
{
  using Prinemex.WebService.ChoiceLists.DTO;
  using Prinemex.WebService.ChoiceLists.DTO.Impl;
  using Prinemex.WebService.WCF.Service;

  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public class ChoiceListsController : WCF.Service.Controllers.BaseController, WCF.Contracts.ChoiceLists.IChoiceListsControllerDTO, IChoiceListsControllerDTO
  {
    /// <summary>
    /// Assigned only in the constructor and never null-checked, so a null dependency fails only
    /// when GetChoiceLists dereferences it.
    /// </summary>
    private IChoiceListsControllerDTO choiceListsControllerDTO;
    public ChoiceListsController(IChoiceListsControllerDTO choiceListsControllerDTO)
    {
      this.choiceListsControllerDTO = choiceListsControllerDTO;
    }

    #region Methods
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public ChoiceListsResponseContainerDTO GetChoiceLists()
    {
      return this.choiceListsControllerDTO.GetChoiceLists();
    }
    #endregion
  }
}
