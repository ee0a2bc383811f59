using Prinemex.WebService.SystemDetails;
using Prinemex.WebService.Mapping;

namespace Prinemex.WebService.SystemDetails.DTO.Impl
{
	/// <summary>
	/// Provides a web-service based REST-API for Prinemex system details.
	/// </summary>
	public class SystemDetailsControllerDTO : ISystemDetailsControllerDTO
	{
		private readonly ISystemDetailsController _systemDetailsController;
		private readonly IMappingManager _mappingManager;

		/// <summary>
		/// Initializes a new instance of the <code>SystemDetailsControllerDTO</code> class.
		/// </summary>
		/// <param name="systemDetailsController">An implementation of the 
		/// <code>ISystemDetailsController</code> interface used to query prinemex systemdetails.
		/// </param>
		public SystemDetailsControllerDTO(ISystemDetailsController systemDetailsController,
			IMappingManager mappingManager)
		{
			// Neither dependency is checked for null here, so a null one fails on first use.
			_systemDetailsController = systemDetailsController;
			_mappingManager = mappingManager;
		}

		/// <summary>
		/// Returns information about the prinemex system
		/// </summary>
		/// <returns>Returns information about the prinemex system</returns>
		public SystemDetailsResponseContainerDTO GetSystemDetails()
		{		
			// The controller result is mapped straight to the DTO, and no error flag is derived
			// here.
			var systemDetailsResult = _systemDetailsController.GetSystemDetails();


			return _mappingManager.Mapper.Map<SystemDetailsResponseContainerDTO>(systemDetailsResult);
		}
	}
}
