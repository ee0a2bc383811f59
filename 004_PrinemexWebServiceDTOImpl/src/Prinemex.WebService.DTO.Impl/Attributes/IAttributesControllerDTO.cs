using System.ServiceModel;

namespace Prinemex.WebService.Attributes.DTO.Impl
{
	/// <summary>
	/// Interface containing the methods of the AttributesController.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IAttributesControllerDTO
	{
		/// <summary>
		/// Gets the attributes of the specified attributes flag value.
		/// </summary>
		/// <param name="parameter">Defines an attribute flag value of type <see cref="AttributeFlagsValuesDTO"/>.</param>
		/// <returns>GetAttributes response container.</returns>
		[OperationContract(Name = "GetAttributes")]
		GetAttributesResponseContainerDTO GetAttributes(AttributeFlagsValuesDTO parameter);

		/// <summary>
		/// Gets all prinemex attribute collections.
		/// </summary>
		/// <returns>GetAllAttributes collection response container.</returns>
		[OperationContract(Name = "GetAllAttributes")]
		GetAllAttributesResponseContainerDTO GetAllAttributes();
	}
}
