/*
 * One search condition: a column and a name, a value typed as object, an operator, optional
 * sub-item identities, an auto-wildcard flag and a relation to other conditions. LeftBrackets and
 * RightBrackets are integer counts, not bracket characters.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Search
{
    public interface ISearchCondition : IParameterBase
    {
        string Column { get; set; }

        string Name { get; set; }

        object Value { get; set; }

        SearchOperator SearchOperator { get; set; }

        Collection<IWSObjectIdentity> SubItems { get; set; }

        bool AutoWildcards { get; set; }

        SearchRelation SearchRelation { get; set; }

        int LeftBrackets { get; set; }

        int RightBrackets { get; set; }
    }
}
