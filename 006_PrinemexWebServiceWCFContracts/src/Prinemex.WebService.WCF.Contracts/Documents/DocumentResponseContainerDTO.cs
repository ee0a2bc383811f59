/*
 * Document response that adds the document item to the inherited error body members.
 * AutoMapperConfig maps it to IItemResponseContainer.
 */
using System.ServiceModel;
using Prinemex.WebService.Documents.DTO;

namespace Prinemex.WebService.WCF.Contracts.Documents
{
    [MessageContract(WrapperNamespace = "www.windream.com")]
    public class DocumentResponseContainerDTO : Response.ResponseContainerDTO
    {
        [MessageBodyMember]
        public DocumentResponseDTO Item { get; set; }
    }
}
