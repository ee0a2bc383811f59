/*
 * Binary transfer service contract with one download and one upload operation, each exchanging
 * message contracts; the provider adds the document and item response types.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType("GetKnownTypes", typeof(BinaryServiceKnownTypesProvider))]
    public interface IBinaryControllerDTO
    {
        [OperationContract]
        DownloadDocumentResponseContainerDTO Download(DownloadDocumentDTO parameter);

        [OperationContract]
        UploadDocumentResponseContainerDTO Upload(UploadDocumentDTO parameter);
    }
}
