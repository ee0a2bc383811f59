using System.Collections.ObjectModel;
using System.ServiceModel;
using Prinemex.WebService.Directories.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.WCF.Contracts.Directories
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType("GetKnownTypes", typeof(ArrayOfAnyTypeKnownTypesProvider))]
    public interface IDirectoriesControllerDTO : global::Prinemex.WebService.Directories.DTO.Impl.IDirectoriesControllerDTO
    {
        // the 004 interface declares GetSubObjects without [OperationContract]
        [OperationContract]
        new Collection<ItemResponseContainerDTO> GetSubObjects(GetSubObjectsDTO parameter);
    }
}
