using System.ServiceModel;
using Prinemex.WebService.Documents.DTO;

namespace Prinemex.WebService.Binary.DTO.Impl
{
	/// <summary>
	/// Interface for binary API.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IBinaryControllerDTO
	{
		/// <summary>
		/// Downloads the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document item containing the id of the document which should be downloaded.</param>
		/// <returns>A download document response container.</returns>
		[OperationContract]
		DownloadDocumentResponseContainerDTO Download(DownloadDocumentDTO parameter);

		/// <summary>
		/// Uploads a new version for the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document item with the file content to upload. </param>
		/// <returns>An upload document response container.</returns>
		[OperationContract]
		UploadDocumentResponseContainerDTO Upload(UploadDocumentDTO parameter);

		/// <summary>
		/// Gets the size of the binary of the specified document.
		/// </summary>
		/// <param name="parameter">Defines the document item containing the id of the document to get the size.</param>
		/// <returns>A getBinarySize response container.</returns>
		[OperationContract]
		DocumentResponseContainerDTO GetBinarySize(DocumentItemContainerDTO parameter);
	}
}
