using System.Collections.ObjectModel;
using System.ServiceModel;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.ObjectTypes.DTO.Impl;
using Prinemex.WebService.ObjectTypes.IndexMask.DTO;
using Prinemex.WebService.WCF.Contracts;

namespace Prinemex.WebService.WCF.Clients.ObjectTypes
{
	/// <summary>
	/// The controller client for client/server communication regarding the management of object types.
	/// </summary>
	public class ObjectTypesControllerClient
		: ClientBase<Contracts.ObjectTypes.IObjectTypesControllerDTO>, 
		Contracts.ObjectTypes.IObjectTypesControllerDTO, 
		IObjectTypesControllerDTO
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectTypesControllerClient"/> class.
		/// </summary>
		/// <param name="endpointSettings">The endpoint settings.</param>
		public ObjectTypesControllerClient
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

		// Implementation of Prinemex.WebService.ObjectTypes.DTO.Impl.IObjectTypesControllerDTO

			/// <summary>
			/// Returns the IndexMask information for a specific object type.
			/// </summary>
			/// <param name="parameter">Parameter for/with the retrieval of the object type's index mask.</param>
			/// <returns>Details of the object type's index mask.</returns>
		public IndexMaskDataResponseContainerDTO GetIndexMaskData
		(
			GetIndexMaskDataDTO parameter
		)
		{
			// Called on the contract channel without the cast, so this member comes from the
			// contract interface, unlike the two below.
			return this.Channel.GetIndexMaskData
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the details of an object type by name or identifier.
			/// </summary>
			/// <remarks>The description is the same as in the admin tool.</remarks>
			/// <param name="parameter">Parameter for/with the retrieval of an object type details.</param>
			/// <returns>Details of an object type (by name or identifier).</returns>
		public ObjectTypeResponseContainerDTO GetObjectType
		(
			GetObjectTypeDTO parameter
		)
		{
			// Cast to the DTO.Impl interface. If the channel proxy does not implement it, the call
			// throws InvalidCastException.
			return ( ( IObjectTypesControllerDTO ) this.Channel ).GetObjectType
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the details of all object types, indexed by identifiers.
			/// </summary>
			/// <remarks>The description is the same as in the admin tool.</remarks>
			/// <returns>Details of all object types.</returns>
		public Collection<ObjectTypeResponseContainerDTO> GetObjectTypes()
		{
			// Takes no parameter, so every call returns the full set in one reply, bounded by the
			// binding's MaxReceivedMessageSize.
			return ( ( IObjectTypesControllerDTO ) this.Channel ).GetObjectTypes();
		}

	}

	/// <summary>
	/// Has no members. Declared per client namespace without conflict.
	/// </summary>
	internal class NamespaceDoc
	{
	}

}
