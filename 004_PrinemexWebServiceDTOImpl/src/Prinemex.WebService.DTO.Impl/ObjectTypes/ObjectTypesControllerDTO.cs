using System.Collections.ObjectModel;
using Prinemex.WebService.I18N;
using Prinemex.WebService.Mapping;
using Prinemex.WebService.ObjectTypes.IndexMask;
using Prinemex.WebService.ObjectTypes.IndexMask.DTO;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.ObjectTypes.DTO.Impl
{
	/// <summary>
	/// Provides a web-service based REST-API for prinemex ObjectType functions.
	/// </summary>
	public class ObjectTypesControllerDTO : IObjectTypesControllerDTO
	{
		/// <summary>
		/// Both dependencies are stored without a null check, so a null one fails only on first
		/// use.
		/// </summary>
		private readonly IObjectTypesController objectTypesController;
		private readonly IMappingManager mappingManager;

		/// <summary>
		/// Initializes a new instance of the <code>ObjectTypesControllerDTO</code> class.
		/// </summary>
		/// <param name="objectTypesController">An implementation of the 
		/// <code>IObjectTypesController</code> interface used to get ObjectType 
		/// information from the middleware.</param>
		public ObjectTypesControllerDTO(IObjectTypesController objectTypesController,
			IMappingManager mappingManager)
		{
			this.objectTypesController = objectTypesController;
			this.mappingManager = mappingManager;
		}

		/// <summary>
		/// Returns the {@link IIndexMaskData} of the object type with the specified ID.
		/// </summary>
		/// <param name="parameter">An instance of an implementation of the <code>
		/// IGetObjectTypeParameter</code> interface, which is used to 
		/// define the object type request.</param>
		/// <returns>An instance of IIndexMaskDataResponseContainer, which contains 
		/// the <code>IIndexMaskData</code> of the requested object type.</returns>
		public IndexMaskDataResponseContainerDTO GetIndexMaskData(GetIndexMaskDataDTO parameter)
		{
			// The DTO is mapped to the controller's parameter interface, and the controller's
			// container is mapped back as it is.
			var mappedParameter = mappingManager.Mapper.Map<IIndexMaskDataParameter>(parameter);
			var objectTypeResponseContainer = objectTypesController.GetIndexMaskData(mappedParameter);

			// Map the result to a response DTO
			return mappingManager.Mapper.Map<IndexMaskDataResponseContainerDTO>(objectTypeResponseContainer);
		}

		/// <summary>
		/// Returns information about a specific object type (e.g. temporarly, permanent and indexing attributes that belong to that specific object type)
		/// </summary>
		/// <param name="parameter">An instance of an implementation of the <code>
		/// IDetailObjectTypeParameter</code> interface, which is used to 
		/// define the object type request.</param>
		/// <returns>An instance of IItemResponseContainerI18N, which contains the <code>
		/// IObjectType</code> information.</returns>
		public ObjectTypeResponseContainerDTO GetObjectType(GetObjectTypeDTO parameter)
		{
			// The request is mapped to IDetailObjectTypeParameter2, which is the type the
			// controller call receives here.
			var mappedParameter = mappingManager.Mapper.Map<IDetailObjectTypeParameter2>(parameter);
			var objectTypeResponseContainer = objectTypesController.GetObjectType(mappedParameter);

			// Map the result to a response DTO
			return mappingManager.Mapper.Map<ObjectTypeResponseContainerDTO>(objectTypeResponseContainer);
		}

		/// <summary>
		/// Returns an Collection of objects which each contain information
		/// about all of the existing object types. 
		/// </summary>
		/// <returns>Returns an instance of a <code>IItemResponseContainerI18N</code> object, which
		/// contains an <code>IItemsResult</code> object, which is a collection of <code>IObjectType</code>
		/// objects, which in turn holds information about the object types within the prinemex system.
		/// </returns>
		public Collection<ObjectTypeResponseContainerDTO> GetObjectTypes()
		{
			// Takes no parameter, so all object types are fetched. Each element becomes its own
			// response container DTO in the returned collection.
			var objecttypesResponse = objectTypesController.GetObjectTypes();
			return mappingManager.Mapper.Map<Collection<ObjectTypeResponseContainerDTO>>(objecttypesResponse);
		}
	}
}
