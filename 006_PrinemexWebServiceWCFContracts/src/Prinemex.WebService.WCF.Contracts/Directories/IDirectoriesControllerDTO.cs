/*
 * Makes the inherited directories controller interface a WCF service contract, taking known types
 * from ArrayOfAnyTypeKnownTypesProvider.GetKnownTypes.
 */
using System.ServiceModel;

namespace Prinemex.WebService.WCF.Contracts.Directories
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType("GetKnownTypes", typeof(ArrayOfAnyTypeKnownTypesProvider))]
    public interface IDirectoriesControllerDTO : global::Prinemex.WebService.Directories.DTO.Impl.IDirectoriesControllerDTO
    {
    }
}
