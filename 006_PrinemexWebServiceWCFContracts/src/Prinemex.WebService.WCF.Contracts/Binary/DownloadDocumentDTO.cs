/*
 * Download request that inherits the identity item header from the Binary ItemContainerDTO and
 * adds download flags in the body.
 */
using System.ServiceModel;
using Prinemex.WebService.Documents;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    [MessageContract(WrapperNamespace = "www.windream.com")]
    public class DownloadDocumentDTO : ItemContainerDTO
    {
        [MessageBodyMember]
        public DownloadFlags Flags { get; set; }
    }
}
