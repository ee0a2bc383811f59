/*
 * Adapts attribute queries to the DTO service contract. GetAllAttributes builds its container from
 * object types fetched through the object types DTO controller, plus static attribute collections
 * read directly from AttributesController, each mapped to AttributeResponseDTO collections by the
 * shared mapper. GetAttributes maps the flags DTO to an IWSObjectParameter, hands it to the
 * injected attributes controller, and maps the response back to a DTO.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.Impl;
using Prinemex.WebService.Mapping;
using Prinemex.WebService.ObjectTypes.DTO.Impl;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Attributes.DTO.Impl
{
	/// <summary>
	/// Defines the implementation of the interface <see cref="IAttributesControllerDTO"/>.
	/// </summary>
	public class AttributesControllerDTO : IAttributesControllerDTO
	{
		/// <summary cref="IAttributesController"/>
		private readonly IAttributesController _attributesController;

		/// <summary cref="IObjectTypesControllerDTO"/>
		private readonly IObjectTypesControllerDTO _objectTypesControllerDTO;

		/// <summary cref="IMappingManager"/>
		private readonly IMappingManager _mappingManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="AttributesControllerDTO"/> class.
		/// </summary>
		/// <param name="attributesController">Defines the <see cref="IAttributesController"/>.</param>
		/// <param name="objectTypesControllerDTO">Defines the <see cref="IObjectTypesControllerDTO"/>.</param>
		/// <param name="mappingManager">Defines the <see cref="IMappingManager"/> which handles mapping between IWS model and DTO.</param>
		public AttributesControllerDTO(IAttributesController attributesController, IObjectTypesControllerDTO objectTypesControllerDTO, IMappingManager mappingManager)
		{
			_attributesController = attributesController;
			_objectTypesControllerDTO = objectTypesControllerDTO;
			_mappingManager = mappingManager;
		}

		/// <summary cref="IAttributesControllerDTO.GetAllAttributes"/>
		public GetAllAttributesResponseContainerDTO GetAllAttributes()
		{
			var getAllAttributesResponseContainerDTO = new GetAllAttributesResponseContainerDTO();

			// Object types go into TypeSpecificAttributes without mapping, since the object types
			// DTO controller already returns DTO containers.
			var typeSpecificAttributes = _objectTypesControllerDTO.GetObjectTypes();
			getAllAttributesResponseContainerDTO.TypeSpecificAttributes = typeSpecificAttributes;

			// These collections are static members of AttributesController, not reached through
			// the injected instance, so every caller sees the same ones.
			var systemAttributes = AttributesController.SystemAttributes;
			var globalAttributes = AttributesController.GlobalAttributes;
			// System attributes come first and global ones follow; Concat keeps that order and
			// drops no duplicates, and the combined list fills SystemAttributes.
			var globalAttributesResult = systemAttributes.Values.Concat(globalAttributes.Values).ToList();
			getAllAttributesResponseContainerDTO.SystemAttributes = _mappingManager.Mapper.Map<Collection<AttributeResponseDTO>>(globalAttributesResult);

			var relationalAttributes = AttributesController.RelationalAttributes;
			getAllAttributesResponseContainerDTO.RelationalAttributes = _mappingManager.Mapper.Map<Collection<AttributeResponseDTO>>(relationalAttributes.Values);

			var virtualAttributes = AttributesController.VirtualAttributes;
			getAllAttributesResponseContainerDTO.VirtualAttributes = _mappingManager.Mapper.Map<Collection<AttributeResponseDTO>>(virtualAttributes);

			return getAllAttributesResponseContainerDTO;
		}

		/// <summary cref="IAttributesControllerDTO.GetAttributes"/>
		public GetAttributesResponseContainerDTO GetAttributes(AttributeFlagsValuesDTO parameter)
		{
			// The injected controller works on the IWS model, so the request DTO is mapped to
			// IWSObjectParameter before the call and the response is mapped back after it.
			IWSObjectParameter parameters = _mappingManager.Mapper.Map<IWSObjectParameter>(parameter);

			var response = _attributesController.GetAttributes(parameters);

			return _mappingManager.Mapper.Map<GetAttributesResponseContainerDTO>(response);
		}
	}
}
