/*
 * Exposes the search operations as a per-call WCF service and forwards each call unchanged to the
 * injected implementation. A search is run with Search or SearchAsync, fetched with GetResult and
 * released with DisposeSearch. The class implements both the WCF contract and the implementation
 * interface.
 */
namespace Prinemex.WebService.WCF.Service.Controllers
{
  using System;
  using System.Threading.Tasks;

  using Prinemex.WebService.Response.DTO;
  using Prinemex.WebService.Search.DTO;

  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public class SearchController : BaseController, WCF.Contracts.Search.ISearchControllerDTO, Search.DTO.Impl.ISearchControllerDTO
  {
    private readonly Search.DTO.Impl.ISearchControllerDTO _searchControllerDTO;

    public SearchController(Search.DTO.Impl.ISearchControllerDTO searchControllerDTO)
    {
      // A null implementation fails at construction with ArgumentNullException.
      _searchControllerDTO = searchControllerDTO ?? throw new ArgumentNullException(nameof(searchControllerDTO));
    }

    #region Methods

    /// <summary>
    /// The delegate's task is returned without awaiting it, so its result and any exception reach
    /// WCF only through that task.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Task<SearchResponseContainerDTO> SearchAsync(SearchDTO parameter)
    {
      return _searchControllerDTO.SearchAsync(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public SearchResponseContainerDTO Search(SearchDTO parameter)
    {
      return _searchControllerDTO.Search(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public SearchResponseContainerDTO GetResult(GetSearchResultDTO parameter)
    {
      return _searchControllerDTO.GetResult(parameter);
    }

    /// <summary>
    /// Releases a search identified by the DTO and returns only a plain ResponseContainerDTO, with
    /// no search result.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public ResponseContainerDTO DisposeSearch(DisposeSearchDTO parameter)
    {
      return _searchControllerDTO.DisposeSearch(parameter);
    }

    #endregion
  }
}
