/*
 * WCF search service. Search and SearchAsync take the same ISearchParameters and yield an
 * ISearchResult, one directly and one as a Task. GetResult reads results through
 * IResultParameters. Dispose takes only a Guid and returns a plain IResponseContainer.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using Prinemex.WebService.Common;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Search
{
    [ServiceContract]
    public interface ISearchController : IControllerBase
    {
        [OperationContract(Name = "Search")]
        ISearchResult Search(ISearchParameters parameters);

        [OperationContract(Name = "SearchAsync")]
        Task<ISearchResult> SearchAsync(ISearchParameters parameters);

        [OperationContract(Name = "GetResult")]
        ISearchResult GetResult(IResultParameters parameters);

        [OperationContract(Name = "Dispose")]
        IResponseContainer Dispose(Guid id);
    }
}
