using System.Collections.ObjectModel;
using System.ServiceModel;
using Prinemex.WebService.ObjectTypes.IndexMask.DTO;

namespace Prinemex.WebService.ObjectTypes.DTO.Impl
{
	/// <summary>
	/// Interface containing the methods of the ObjectTypesController.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IObjectTypesControllerDTO
	{
		/// <summary>
		/// Gets the data needed to design a index mask for the specified object type.
		/// </summary>
		/// <param name="parameter">Defines the object type name.</param>
		/// <returns>A response container (GetIndexMaskData) containing the data needed to design a index mask for the specified object type.</returns>
		[OperationContract(Name = "GetIndexMaskData")]
		IndexMaskDataResponseContainerDTO GetIndexMaskData(GetIndexMaskDataDTO parameter);

		/// <summary>
		/// Gets the specified object type.
		/// </summary>
		/// <param name="parameter">Defines the object type name.</param>
		/// <returns>A response container (GetObjectType) containing the specified object type.</returns>
		[OperationContract(Name = "GetObjectType")]
		ObjectTypeResponseContainerDTO GetObjectType(GetObjectTypeDTO parameter);

		/// <summary>
		/// Gets all object types.
		/// </summary>
		/// <returns>A response container (GetObjectTypes) containing a list of object types.</returns>
		[OperationContract(Name = "GetObjectTypes")]
		Collection<ObjectTypeResponseContainerDTO> GetObjectTypes();
	}
}
