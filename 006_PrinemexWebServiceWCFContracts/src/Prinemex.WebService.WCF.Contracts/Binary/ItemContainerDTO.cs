/*
 * Binary request base: the identity item is a mandatory header, leaving the body for stream
 * content.
 */
using System.ServiceModel;
using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    [MessageContract(WrapperNamespace = "www.windream.com")]
    public class ItemContainerDTO
    {
        [MessageHeader(MustUnderstand = true)]
        public IdLocationNameIdentityDTO Item { get; set; }
    }
}
