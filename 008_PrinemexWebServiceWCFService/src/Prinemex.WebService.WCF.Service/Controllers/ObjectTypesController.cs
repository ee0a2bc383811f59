/*
 * Exposes the object type queries as a per-call WCF service. Each of its three operations forwards
 * its argument unchanged to the injected implementation and returns that result as is. The class
 * implements both the WCF contract and the implementation interface.
 */
namespace Prinemex.WebService.WCF.Service.Controllers
{
  using System;
  using System.Collections.ObjectModel;

  using Prinemex.WebService.ObjectTypes.DTO;
  using Prinemex.WebService.ObjectTypes.IndexMask.DTO;

  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public class ObjectTypesController : BaseController, WCF.Contracts.ObjectTypes.IObjectTypesControllerDTO, ObjectTypes.DTO.Impl.IObjectTypesControllerDTO
  {
    private readonly ObjectTypes.DTO.Impl.IObjectTypesControllerDTO _objectTypesControllerDTO;

    public ObjectTypesController(ObjectTypes.DTO.Impl.IObjectTypesControllerDTO objectTypesControllerDTO)
    {
      // A null implementation fails at construction with ArgumentNullException, so the methods
      // need no null checks.
      _objectTypesControllerDTO = objectTypesControllerDTO ?? throw new ArgumentNullException(nameof(objectTypesControllerDTO));
    }

    #region Methods

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public IndexMaskDataResponseContainerDTO GetIndexMaskData(GetIndexMaskDataDTO parameter)
    {
      return _objectTypesControllerDTO.GetIndexMaskData(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public ObjectTypeResponseContainerDTO GetObjectType(GetObjectTypeDTO parameter)
    {
      return _objectTypesControllerDTO.GetObjectType(parameter);
    }

    /// <summary>
    /// Takes no parameter and returns a collection with one container per object type the delegate
    /// yields.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<ObjectTypeResponseContainerDTO> GetObjectTypes()
    {
      return _objectTypesControllerDTO.GetObjectTypes();
    }

    #endregion
  }
}
