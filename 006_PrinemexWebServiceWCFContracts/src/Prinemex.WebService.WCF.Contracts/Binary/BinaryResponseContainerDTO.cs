/*
 * Base for binary-transfer responses that carries the error details as mandatory SOAP headers,
 * which leaves the body to the derived type's payload.
 */
using System.ServiceModel;
using Prinemex.WebService.Errors.DTO;
using System.Collections.ObjectModel;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    [MessageContract(WrapperNamespace = "www.windream.com")]
    public class BinaryResponseContainerDTO
    {
        [MessageHeader(MustUnderstand = true)]
        public ErrorResponseDTO Error { get; set; }

        [MessageHeader(MustUnderstand = true)]
        public Collection<ErrorResponseDTO> Errors { get; set; }

        [MessageHeader(MustUnderstand = true)]
        public bool HasErrors { get; set; }
    }
}
