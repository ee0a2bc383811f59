using System.ServiceModel;
using Prinemex.WebService.SystemDetails.DTO;
using Prinemex.WebService.SystemDetails.DTO.Impl;
using Prinemex.WebService.WCF.Contracts;

namespace Prinemex.WebService.WCF.Clients.SystemDetails
{
	/// <summary>
	/// The controller client for client/server communication regarding the management of system details.
	/// </summary>
	public class SystemDetailsControllerClient
		: ClientBase<ISystemDetailsControllerDTO>, 
		ISystemDetailsControllerDTO
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="SystemDetailsControllerClient"/> class.
		/// </summary>
		/// <param name="endpointSettings">The endpoint settings.</param>
		public SystemDetailsControllerClient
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

		// Implementation of SystemDetails.DTO.Impl.ISystemDetailsControllerDTO

			/// <summary>
			/// Returns the details of the system (definitions).
			/// </summary>
			/// <returns>The details of the system.</returns>
		public SystemDetailsResponseContainerDTO GetSystemDetails()
		{
			// Channel is used directly because the contract interface is the only one this client
			// implements.
			return this.Channel.GetSystemDetails();
		}

	}

	/// <summary>
	/// Has no members. Declared in its own namespace, so the repeated name does not clash.
	/// </summary>
	internal class NamespaceDoc
	{
	}

}
