using System.ServiceModel;

namespace Prinemex.WebService.ChoiceLists.DTO.Impl
{
	/// <summary>
	/// Interface containing the methods of the ChoiceListsController.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IChoiceListsControllerDTO
	{
		/// <summary>
		/// Gets the choice lists and its values.
		/// </summary>
		/// <returns>Response container containing the choice lists and its values.</returns>
		[OperationContract(Name = "GetChoiceLists")]
		ChoiceListsResponseContainerDTO GetChoiceLists();
	}
}
