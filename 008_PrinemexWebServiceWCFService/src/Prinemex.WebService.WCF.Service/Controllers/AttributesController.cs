/*
 * Exposes the attribute operations as a WCF service by forwarding each call unchanged to an
 * injected implementation of the inner attributes interface. Because the service is per-call, WCF
 * builds a fresh controller for every request, so no state carries over between calls.
 */
namespace Prinemex.WebService.WCF.Service.Controllers
{
  using System;

  using Prinemex.WebService.Attributes.DTO;

  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public class AttributesController : BaseController, WCF.Contracts.Attributes.IAttributesControllerDTO, Attributes.DTO.Impl.IAttributesControllerDTO
  {
    private readonly Attributes.DTO.Impl.IAttributesControllerDTO _attributesControllerDTO;

    public AttributesController(Attributes.DTO.Impl.IAttributesControllerDTO attributesControllerDTO)
    {
      // Rejecting null here makes a missing dependency fail when the controller is constructed,
      // not on the first forwarded call.
      if (attributesControllerDTO == null)
      {
        throw new ArgumentNullException(nameof(attributesControllerDTO));
      }

      _attributesControllerDTO = attributesControllerDTO;
    }

    public GetAllAttributesResponseContainerDTO GetAllAttributes()
    {
      return _attributesControllerDTO.GetAllAttributes();
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public GetAttributesResponseContainerDTO GetAttributes(AttributeFlagsValuesDTO parameter)
    {
      return _attributesControllerDTO.GetAttributes(parameter);
    }
  }
}
