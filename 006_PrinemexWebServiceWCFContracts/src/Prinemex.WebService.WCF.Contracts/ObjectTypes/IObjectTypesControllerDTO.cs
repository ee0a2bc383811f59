/*
 * Makes the inherited object types controller interface a WCF service contract, taking known types
 * from ArrayOfAnyTypeKnownTypesProvider.GetKnownTypes.
 */
using System.ServiceModel;

namespace Prinemex.WebService.WCF.Contracts.ObjectTypes
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType("GetKnownTypes", typeof(ArrayOfAnyTypeKnownTypesProvider))]
    public interface IObjectTypesControllerDTO : global::Prinemex.WebService.ObjectTypes.DTO.Impl.IObjectTypesControllerDTO
    {
    }
}
