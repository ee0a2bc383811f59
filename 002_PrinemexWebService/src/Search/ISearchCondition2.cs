/*
 * Extends ISearchCondition with a CaseSensitive flag and leaves the base contract unchanged.
 */
using Prinemex.WebService.Common;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Search
{
    public interface ISearchCondition2 : ISearchCondition
    {
        bool CaseSensitive { get; set; }
    }
}
