using System.ServiceModel;
using Prinemex.WebService.WCF.Contracts;
using Prinemex.WebService.WCF.Contracts.Binary;

namespace Prinemex.WebService.WCF.Clients.Binary
{
	/// <summary>
	/// The controller client for client/server binary communication regarding the management of binaries.
	/// </summary>
	public class BinaryControllerClient
		: ClientBase<IBinaryControllerDTO>, 
		IBinaryControllerDTO
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryControllerClient"/> class.
		/// </summary>
		/// <param name="endpointSettings">The endpoint settings.</param>
		public BinaryControllerClient
		(
			ServiceEndpointSettings endpointSettings
		) 
			: base
			(
				endpointSettings.EndpointBinding,
				endpointSettings.EndpointAddress
			)
		{
			// Mono passes the contract's known types to the serializer only this way (KnownTypesSerializerOperationBehavior)
			KnownTypesSerializerOperationBehavior.ApplyTo(this.Endpoint.Contract);
		}

		// Implementation of Prinemex.WebService.WCF.Contracts.Binary.IBinaryControllerDTO

			/// <summary>
			/// Returns the binary content of the document.
			/// </summary>
			/// <remarks>The identifier of the document is specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for document options (and identifier).</param>
			/// <returns>The binary content and details of the document.</returns>
		public DownloadDocumentResponseContainerDTO Download
		(
			DownloadDocumentDTO parameter
		)
		{
			// Channel is used directly because the contract interface is the only one this client
			// implements. The whole binary returns in one reply, so its size is capped by the
			// binding's MaxReceivedMessageSize.
			return this.Channel.Download
			(
				parameter
			);
		}

			/// <summary>
			/// Uploads the content of the document.
			/// </summary>
			/// <remarks>The identifier of the document, the content, and the length are specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for/with the upload of document content.</param>
			/// <returns>Fully represented document with its document details.</returns>
		public UploadDocumentResponseContainerDTO Upload
		(
			UploadDocumentDTO parameter
		)
		{
			// The content travels inside a single request message, so upload time counts against
			// the binding's SendTimeout.
			return this.Channel.Upload
			(
				parameter
			);
		}

	}

	/// <summary>
	/// Has no members. The name stays unique because the namespace differs.
	/// </summary>
	internal class NamespaceDoc
	{
	}

}
