using System.ServiceModel;
using Prinemex.WebService.ObjectTypes.IndexMask.DTO;

namespace Prinemex.WebService.WCF.Contracts.ObjectTypes
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType("GetKnownTypes", typeof(ArrayOfAnyTypeKnownTypesProvider))]
    public interface IObjectTypesControllerDTO : global::Prinemex.WebService.ObjectTypes.DTO.Impl.IObjectTypesControllerDTO
    {
        // the 004 interface declares GetIndexMaskData without [OperationContract]
        [OperationContract]
        new IndexMaskDataResponseContainerDTO GetIndexMaskData(GetIndexMaskDataDTO parameter);
    }
}
