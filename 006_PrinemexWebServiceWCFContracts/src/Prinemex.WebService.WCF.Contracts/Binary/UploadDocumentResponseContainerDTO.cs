/*
 * Upload response that returns the stored item identity and the indexing details in the body,
 * beside the inherited error headers. Unlike the download response, it carries no stream.
 */
using System.ServiceModel;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Errors.DTO;
using Prinemex.WebService.Indexing.DTO;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    [MessageContract(WrapperNamespace = "www.windream.com")]
    public class UploadDocumentResponseContainerDTO : BinaryResponseContainerDTO
    {
        [MessageBodyMember]
        public IdLocationNameIdentityResponseDTO Item { get; set; }

        [MessageBodyMember]
        public IndexingDetailsResponseDTO IndexingDetails { get; set; }
    }
}
