/*
 * Makes the inherited attributes controller interface a WCF service contract, taking known types
 * from ArrayOfAnyTypeKnownTypesProvider.GetKnownTypes.
 */
using System.ServiceModel;

namespace Prinemex.WebService.WCF.Contracts.Attributes
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType("GetKnownTypes", typeof(ArrayOfAnyTypeKnownTypesProvider))]
    public interface IAttributesControllerDTO : global::Prinemex.WebService.Attributes.DTO.Impl.IAttributesControllerDTO
    {
    }
}
