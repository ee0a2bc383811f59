/*
 * Declares the service contract for fetching all choice lists in one call, built on the shared
 * controller and common base contracts.
 */
namespace Prinemex.WebService.ChoiceLists
{
	using System.ServiceModel;
	using System.ServiceModel.Web;

	using Prinemex.WebService.Objects;
	using Prinemex.WebService.Configuration;
	using Prinemex.WebService.Common;
	using Prinemex.WebService.Response;

	[ServiceContract]
	public interface IChoiceListsController : IControllerBase, ICommonBase
	{
		/// <summary>
		/// The wire name GetChoiceLists is fixed here, so renaming the C# method does not change
		/// what clients call.
		/// </summary>
		[OperationContract(Name = "GetChoiceLists")]
		IChoiceListsResponseContainer GetChoiceLists();
	}
}
