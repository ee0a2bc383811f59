using System.ServiceModel;
using System.Threading.Tasks;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.Search.DTO;

namespace Prinemex.WebService.Search.DTO.Impl
{
	/// <summary>
	/// Interface containing the methods of the SearchController.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface ISearchControllerDTO
	{
		/// <summary>
		/// Performs a search based on the search criteria on the prinemex server.
		/// </summary>
		/// <param name="parameter">Defines a model containing the search criteria.</param>
		/// <returns>A task returning a response container (Search) containing the search result.</returns>
		[OperationContract(Name = "SearchAsync")]
		Task<SearchResponseContainerDTO> SearchAsync(SearchDTO parameter);

		/// <summary>
		/// Performs a search based on the search criteria on the prinemex server.
		/// </summary>
		/// <param name="parameter">Defines a model containing the search criteria.</param>
		/// <returns>A response container (Search) containing the search result.</returns>
		[OperationContract(Name = "Search")]
		SearchResponseContainerDTO Search(SearchDTO parameter);

		/// <summary>
		/// Gets the next result of the next search containing the next hit id returned by the previous search call.
		/// </summary>
		/// <param name="parameter">Defines a model containing the next hit id returned by the previous search call.</param>
		/// <returns>A response container (GetResult) containing the next search result.</returns>
		[OperationContract(Name = "GetResult")]
		SearchResponseContainerDTO GetResult(GetSearchResultDTO parameter);

		/// <summary>
		/// Disposes a search.
		/// </summary>
		/// <param name="parameter">Defines a model containing a next hit id returned by the previous search call.</param>
		/// <returns>A response container containing the DisposeSearch response.</returns>
		[OperationContract(Name = "DisposeSearch")]
		ResponseContainerDTO DisposeSearch(DisposeSearchDTO parameter);
	}
}
