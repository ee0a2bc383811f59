using System.ServiceModel;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Attributes.DTO.Impl;
using Prinemex.WebService.WCF.Contracts;

namespace Prinemex.WebService.WCF.Clients.Attributes
{
	/// <summary>
	/// The controller client for client/server communication regarding the management of attributes.
	/// </summary>
	public class AttributesControllerClient
		: ClientBase<Contracts.Attributes.IAttributesControllerDTO>, 
		Contracts.Attributes.IAttributesControllerDTO, 
		IAttributesControllerDTO
	{
		/// <summary>
		/// Assigned once in the constructor, after the known types have been applied to the
		/// contract description.
		/// </summary>
		private readonly Contracts.Attributes.IAttributesControllerDTO _channel;

		/// <summary>
		/// Initializes a new instance of the <see cref="AttributesControllerClient"/> class.
		/// </summary>
		/// <param name="endpointSettings">The endpoint settings.</param>
		public AttributesControllerClient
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
			// Must follow ApplyTo. Creating a channel opens the channel factory, and behaviors
			// added to the contract after that no longer take effect.
			this._channel = CreateChannel();
		}

		// Implementation of Prinemex.WebService.Attributes.DTO.Impl.IAttributesControllerDTO

			/// <summary>
			/// Returns the details of all attributes, and desired details (Indexed, System, Union,
			/// ChoiceList, Array and Localized) using flags (validly combinable with the four
			/// permanent values) only by specifying the properties in the parameter.
			/// </summary>
			/// <remarks>
			/// All properties are set. The result contains only attributes that match any of the desired returned flags.
			/// </remarks>
			/// <returns>Details of all attributes, and flagged desired details (Indexed, System, Union, ChoiceList, Array and Localized).</returns>
		public GetAllAttributesResponseContainerDTO GetAllAttributes()
		{
			// The unqualified name resolves through the usings to the DTO.Impl interface, not to
			// the contract type of Channel. If the proxy does not implement it, the call throws
			// InvalidCastException before any message is sent.
			return ( ( IAttributesControllerDTO ) this.Channel ).GetAllAttributes();
		}

			/// <summary>
			/// Returns the details of all attributes and desired details (Indexed, System, Union,
			/// ChoiceList, Array and Localized) using flags (validly combinable with the four
			/// permanent values) only for attributes, indexed by identifiers, that match any search flags
			/// (Indexed, System, Union, ChoiceList, Array and Localized, validly combinable with the
			/// four permanent values), or all attributes if no search flags are set.
			/// </summary>
			/// <remarks>
			/// All base properties of a response are set, except attribute names for system
			/// attributes of documents. All identifiers for the unions are set. The result contains
			/// only attributes that match any of the desired returned flags.
			/// </remarks>
			/// <param name="parameter">Parameter for the retrieval of attributes.</param>
			/// <returns>Details of all attributes, and flagged desired details (Indexed, System, Union, ChoiceList, Array and Localized).</returns>
		public GetAttributesResponseContainerDTO GetAttributes
		(
			AttributeFlagsValuesDTO parameter
		)
		{
			// ClientBase creates Channel on first access and reuses it for both operations. A
			// faulted channel fails both until a new client is created.
			return ( ( IAttributesControllerDTO ) this.Channel ).GetAttributes
			(
				parameter
			);
		}

	}

	/// <summary>
	/// Has no members. Each client namespace declares its own, so the repeated name does not clash.
	/// </summary>
	internal class NamespaceDoc
	{
	}

}
