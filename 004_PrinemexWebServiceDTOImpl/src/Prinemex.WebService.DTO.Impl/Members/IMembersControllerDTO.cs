using System.ServiceModel;

namespace Prinemex.WebService.Members.DTO.Impl {

	/// <summary>
	/// Interface containing the methods of the MembersController.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IMembersControllerDTO {

		/// <summary>
		/// Gets the user's administration groups.
		/// </summary>
		/// <returns>A response container containing the groups.</returns>
		[OperationContract(Name = "GetAdminGroups")]
		GroupsResponseContainerDTO GetAdminGroups();
	}
}
