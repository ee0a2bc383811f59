using System.ServiceModel;

namespace Prinemex.WebService.SystemDetails.DTO.Impl
{
	/// <summary>
	/// Interface containing the methods of the SystemDetailsController.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface ISystemDetailsControllerDTO
	{
		/// <summary>
		/// Gets the system details (version, services, configuration, etc.) of the prinemex server.
		/// </summary>
		/// <returns>A response container (GetSystemDetails) containing the system details (version, services, configuration, etc.).</returns>
		[OperationContract(Name = "GetSystemDetails")]
		SystemDetailsResponseContainerDTO GetSystemDetails();
	}
}
