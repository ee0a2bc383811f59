/*
 * Download response: the file content travels in the body as a stream, while the identity item and
 * the content length go out as mandatory headers beside the inherited error headers.
 */
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    [MessageContract(WrapperNamespace = "www.windream.com")]
    [KnownType(typeof(ItemResponseDTO))]
    public class DownloadDocumentResponseContainerDTO : BinaryResponseContainerDTO
    {
        /// <summary>
        /// WCF streaming allows only the stream in the body, so every other value in this response
        /// has to be a header.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public Stream Stream { get; set; }

        [MessageHeader(MustUnderstand = true)]
        public IdLocationNameIdentityDTO Item { get; set; }

        /// <summary>
        /// Tamaño de los datos transferidos a través de Stream
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public long ContentLength { get; set; }
    }
}
