/*
 * Makes the inherited search controller interface a WCF service contract, taking known types from
 * ArrayOfAnyTypeKnownTypesProvider.GetKnownTypes.
 */
using System.ServiceModel;

namespace Prinemex.WebService.WCF.Contracts.Search
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType("GetKnownTypes", typeof(ArrayOfAnyTypeKnownTypesProvider))]
    public interface ISearchControllerDTO : global::Prinemex.WebService.Search.DTO.Impl.ISearchControllerDTO
    {
    }
}
