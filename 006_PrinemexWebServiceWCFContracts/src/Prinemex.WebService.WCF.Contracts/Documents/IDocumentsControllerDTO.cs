/*
 * Extends the documents controller contract with a GetBinarySize operation and registers
 * primitive, string and object arrays as known types.
 */
using System.ServiceModel;
using Prinemex.WebService.Documents.DTO;
using Prinemex.WebService.Documents.DTO.Impl;

namespace Prinemex.WebService.WCF.Contracts.Documents
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType("GetKnownTypes", typeof(ArrayOfAnyTypeKnownTypesProvider))]
    public interface IDocumentsControllerDTO : global::Prinemex.WebService.Documents.DTO.Impl.IDocumentsControllerDTO
    {
        /// <summary>
        /// Returns the Documents.DTO container, not the WCF Documents type of the same name.
        /// </summary>
        [OperationContract]
        global::Prinemex.WebService.Documents.DTO.DocumentResponseContainerDTO GetBinarySize(DocumentItemContainerDTO parameter);
    }
}
