using System.Threading.Tasks;
using Prinemex.WebService.Mapping;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Search.DTO.Impl
{
	/// <summary>
	/// The implementation of the <code>ISearchControllerDTO</code> interface.
	/// </summary>
	public class SearchControllerDTO : ISearchControllerDTO
	{
		private readonly ISearchController searchController;
		private readonly IMappingManager mappingManager;

		/// <summary>
		/// Neither dependency is checked for null here, so a null one fails on first use.
		/// </summary>
		public SearchControllerDTO(ISearchController searchController, IMappingManager mappingManager)
		{
			this.searchController = searchController;
			this.mappingManager = mappingManager;
		}

		/// <summary>
		/// Performs a server search and returns the results as <code>SearchResponseContainerDTO</code> object.
		/// </summary>
		/// <returns>Returns a <code>SearchResponseContainerDTO</code> object containing objects matching the 
		/// search conditions.
		/// </returns>
		public SearchResponseContainerDTO Search(SearchDTO parameter)
		{
			// Search, SearchAsync and GetResult all end in CreateSearchResponseContainer. Each one
			// therefore throws on a null result and derives HasErrors the same way.
			var mappedParameters = mappingManager.Mapper.Map<ISearchParameters3>(parameter);
			var searchResult = searchController.Search(mappedParameters);

			return CreateSearchResponseContainer(searchResult);
		}

		/// <summary>
		/// Performs a server search in the background and returns the results as <code>SearchResponseContainerDTO</code> object.
		/// </summary>
		/// <returns>Returns a <code>SearchResponseContainerDTO</code> object containing objects matching the 
		/// search conditions.
		/// </returns>
		public async Task<SearchResponseContainerDTO> SearchAsync(SearchDTO parameter)
		{
			var mappedParameters = mappingManager.Mapper.Map<ISearchParameters3>(parameter);
			// Only the controller call is awaited. The mapping before it and after it runs
			// synchronously.
			var searchResult = await searchController.SearchAsync(mappedParameters);

			return CreateSearchResponseContainer(searchResult);
		}

		/// <summary>
		/// Returns the result of an existing search as <code>SearchResponseContainerDTO</code> object.
		/// </summary>
		/// <returns>The result of an existing search as <code>SearchResponseContainerDTO</code> object.</returns>
		/// <remarks>
		/// The search result can be returned paged, as complete result or it can also be filtered ba meta 
		/// or content criterias. This is controlled by the <code>GetSearchResultDTO</code> parameter, which
		/// must be given to this method.
		/// </remarks>
		public SearchResponseContainerDTO GetResult(GetSearchResultDTO parameter)
		{
			// Paging and filtering come only from the mapped IResultParameters. Nothing is
			// adjusted here.
			var mappedParameters = mappingManager.Mapper.Map<IResultParameters>(parameter);
			var searchResult = searchController.GetResult(mappedParameters);

			return CreateSearchResponseContainer(searchResult);
		}

		/// <summary>
		/// Disposes a search.
		/// </summary>
		/// <param name="parameter">The <code>DisposeSearchDTO</code> object used to specify the search, which
		/// needs to get disposed</param>
		/// <returns>Returns a default response, which indicates whether the search could be disposed.</returns>
		/// <remarks>
		/// Disposing a search is releasing (closing) the respective TQL query in the middleware. Note that it is
		/// necessary to dispose a search. Any unreleased search increases memory demand in the middleware.
		/// </remarks>
		public ResponseContainerDTO DisposeSearch(DisposeSearchDTO parameter)
		{
			var mappedParamter = mappingManager.Mapper.Map<IDisposeSearchParameter>(parameter);
			// Only the mapped ResultId reaches the controller, and the dispose result is mapped
			// without any HasErrors check.
			var disposeResult = searchController.Dispose(mappedParamter.ResultId);

			return mappingManager.Mapper.Map<ResponseContainerDTO>(disposeResult);
		}

		/// <summary>
		/// Creates a SearchResponseContainerDTO object from the given ISearchResult instance.
		/// </summary>
		/// <param name="searchResult">The <code>ISearchResult</code> object from which to create a 
		/// SearchResponseContainerDTO object that is returned as response to a client.</param>
		/// <returns>Returns a new <code>SearchResponseContainerDTO</code> object based on the given
		/// <code>ISearchResult</code> object.</returns>
		private SearchResponseContainerDTO CreateSearchResponseContainer(ISearchResult searchResult)
		{
			// A null result throws here, whereas the type converters return null instead.
			if (searchResult == null) {
				throw new System.ArgumentNullException("searchResult");
			}

			var searchResponseContainer = mappingManager.Mapper.Map<SearchResponseContainerDTO>(searchResult);
			// HasErrors is set when any of these holds: the state is Error, Error is present, or
			// Errors has at least one entry. It is only ever set to true here, so a true value
			// from the mapping is kept.
			if ((searchResponseContainer.State == WebService.Search.SearchState.Error) ||
				(searchResponseContainer.Error != null) || ((searchResponseContainer.Errors != null) &&
				(searchResponseContainer.Errors.Count > 0))) {
				searchResponseContainer.HasErrors = true;
			}

			return searchResponseContainer;
		}
	}
}
