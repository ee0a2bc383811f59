/*
 * Adds a HasMoreResults flag to ISearchResult, separate from Count and Result.
 */
using Prinemex.WebService.Common;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Search
{
    public interface ISearchResult2 : ISearchResult
    {
        bool HasMoreResults { get; set; }
    }
}
