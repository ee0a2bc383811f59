/*
 * Message contract carrying a single identity item in the SOAP body, placed first by Order 1.
 */
using System.ServiceModel;
using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.WCF.Contracts.Base
{
    [MessageContract(WrapperNamespace = "www.windream.com")]
    public class ItemContainerDTO
    {
        [MessageBodyMember(Order = 1)]
        public IdLocationNameIdentityDTO Item { get; set; }
    }
}
