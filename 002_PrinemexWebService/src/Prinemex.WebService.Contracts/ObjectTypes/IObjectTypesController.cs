/*
 * WCF service contract for object types: index mask data for a parameter that carries the mask
 * mode, one object type for a detail parameter, and a parameterless list of object types, each
 * wrapped in a response container whose item carries a display name.
 */
using System.Collections.ObjectModel;
using System.ServiceModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.I18N;
using Prinemex.WebService.ObjectTypes.IndexMask;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.ObjectTypes
{
	[ServiceContract]
  public interface IObjectTypesController : IControllerBase
  {
    [OperationContract(Name = "GetIndexMaskData")]
    IIndexMaskDataResponseContainer GetIndexMaskData(IIndexMaskDataParameter parameter);

    [OperationContract(Name = "GetObjectType")]
    IItemResponseContainerI18N GetObjectType(IDetailObjectTypeParameter parameter);

    [OperationContract(Name = "GetObjectTypes")]
    Collection<IItemResponseContainerI18N> GetObjectTypes();
  }
}
