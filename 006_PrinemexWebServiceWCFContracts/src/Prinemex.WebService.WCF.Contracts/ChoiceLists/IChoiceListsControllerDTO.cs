/*
 * Makes the inherited choice lists controller interface a WCF service contract, taking known types
 * from ArrayOfAnyTypeKnownTypesProvider.GetKnownTypes.
 */
using System.ServiceModel;

namespace Prinemex.WebService.WCF.Contracts.ChoiceLists
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType("GetKnownTypes", typeof(ArrayOfAnyTypeKnownTypesProvider))]
    public interface IChoiceListsControllerDTO : global::Prinemex.WebService.ChoiceLists.DTO.Impl.IChoiceListsControllerDTO
    {
    }
}
