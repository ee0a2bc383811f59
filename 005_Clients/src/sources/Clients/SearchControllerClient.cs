using System.ServiceModel;
using System.Threading.Tasks;
using Prinemex.WebService.Search.DTO;
using Prinemex.WebService.Search.DTO.Impl;
using Prinemex.WebService.WCF.Contracts;

namespace Prinemex.WebService.WCF.Clients.Search
{
	/// <summary>
	/// The controller client for client/server communication regarding the management of searches.
	/// </summary>
	public class SearchControllerClient
		: ClientBase<Contracts.Search.ISearchControllerDTO>, 
		Contracts.Search.ISearchControllerDTO, 
		ISearchControllerDTO
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="SearchControllerClient"/> class.
		/// </summary>
		/// <param name="endpointSettings">The endpoint settings.</param>
		public SearchControllerClient
		(
			ServiceEndpointSettings endpointSettings
		) 
			: base
			(
				endpointSettings.EndpointBinding,
				endpointSettings.EndpointAddress
			)
		{
			// Mono passes the contract's known types to the serializer only this way (KnownTypesSerializerOperationBehavior)
			KnownTypesSerializerOperationBehavior.ApplyTo(this.Endpoint.Contract);
		}

		// Implementation of Prinemex.WebService.Search.DTO.Impl.ISearchControllerDTO

			/// <summary>
			/// Search for documents by their properties and/or values.
			/// </summary>
			/// <param name="parameter">Parameter for/with the search.</param>
			/// <returns>Search results.</returns>
		public SearchResponseContainerDTO Search
		(
			SearchDTO parameter
		)
		{
			// Synchronous form: the calling thread blocks until the results arrive or SendTimeout
			// elapses.
			return ( ( ISearchControllerDTO ) this.Channel ).Search
			(
				parameter
			);
		}

		/// <summary>
		/// Asynchronous counterpart of Search.
		/// </summary>
		public async Task<SearchResponseContainerDTO> SearchAsync
		(
			SearchDTO parameter
		)
		{
			// The await resumes on the captured synchronization context, and a fault surfaces only
			// when the returned task is awaited.
			return await ( ( ISearchControllerDTO ) this.Channel ).SearchAsync
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the paged search results for the specified page. The search must not have been disposed of yet.
			/// </summary>
			/// <remarks>
			/// Use the search identifier of the search result manager to access the desired search.
			/// The paging number specifies the beginning of the paging result.
			/// The result entries refer to the search parameters (beginning from the OrderBy properties).
			/// OrderBy properties are not returned, but you can retrieve them as OrderProperties.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the search (creator).</param>
			/// <returns>Search result for a specific page.</returns>
		public SearchResponseContainerDTO GetResult
		(
			GetSearchResultDTO parameter
		)
		{
			// The search identifier must still refer to an undisposed search, so this must not
			// follow DisposeSearch for the same search.
			return ( ( ISearchControllerDTO ) this.Channel ).GetResult
			(
				parameter
			);
		}

			/// <summary>
			/// Disposes a search that is no longer needed and releases its assigned resources.
			/// </summary>
			/// <remarks>You can retrieve all the search identifiers of the search result manager if required.</remarks>
			/// <param name="parameter">Parameter for disposal of a search.</param>
			/// <returns>The details of a search that was disposed of.</returns>
		public Response.DTO.ResponseContainerDTO DisposeSearch
		(
			DisposeSearchDTO parameter
		)
		{
			// After this succeeds, GetResult for the same search identifier can no longer be used.
			return ( ( ISearchControllerDTO ) this.Channel ).DisposeSearch
			(
				parameter
			);
		}

	}

	/// <summary>
	/// Has no members. The namespace keeps the repeated name distinct.
	/// </summary>
	internal class NamespaceDoc
	{
	}

}
