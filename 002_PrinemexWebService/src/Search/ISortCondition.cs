/*
 * Sort order given as an index string and a SortDirection.
 */
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Search
{
    public interface ISortCondition : IParameterBase
    {
        string Index { get; set; }

        SortDirection Direction { get; set; }
    }
}
