using System.ServiceModel;
using Prinemex.WebService.ChoiceLists.DTO;
using Prinemex.WebService.ChoiceLists.DTO.Impl;
using Prinemex.WebService.WCF.Contracts;

namespace Prinemex.WebService.WCF.Clients.ChoiceLists
{
	/// <summary>
	/// The controller client for client/server communication regarding the management of choice lists.
	/// </summary>
	public class ChoiceListsControllerClient
		: ClientBase<Contracts.ChoiceLists.IChoiceListsControllerDTO>, 
		Contracts.ChoiceLists.IChoiceListsControllerDTO, 
		IChoiceListsControllerDTO
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="ChoiceListsControllerClient"/> class.
		/// </summary>
		/// <param name="endpointSettings">The endpoint settings.</param>
		public ChoiceListsControllerClient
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

		// Implementation of ChoiceLists.DTO.Impl.IChoiceListsControllerDTO

			/// <summary>
			/// Returns all choice lists.
			/// </summary>
			/// <returns>List of all choice lists known by the system.</returns>
		public ChoiceListsResponseContainerDTO GetChoiceLists()
		{
			// Cast to the DTO.Impl interface, since the client implements both it and the contract
			// interface. If the proxy lacks it, the cast throws InvalidCastException.
			return ( ( IChoiceListsControllerDTO ) this.Channel ).GetChoiceLists();
		}

	}

	/// <summary>
	/// Has no members. Declared once per client namespace.
	/// </summary>
	internal class NamespaceDoc
	{
	}

}
