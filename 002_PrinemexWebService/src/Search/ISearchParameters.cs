/*
 * Search request: a SearchMode flag set, the Entity searched, conditions in an ordered Collection,
 * and one sort condition.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Search
{
    public interface ISearchParameters : IWSObjectParameter
    {
        SearchMode Mode { get; set; }

        Entity Entity { get; set; }

        Collection<ISearchCondition> Conditions { get; set; }

        ISortCondition Sorting { get; set; }
    }
}
