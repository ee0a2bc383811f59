/*
 * Search outcome: a SearchState, the result's Guid, an error, the returned objects, and a Count
 * typed as long that is held apart from the number of items in Result.
 */
using System;
using System.Collections.ObjectModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Search
{
    public interface ISearchResult : IParameterBase
    {
        SearchState State { get; set; }

        Guid ResultId { get; set; }

        IError Error { get; set; }

        Collection<IWSObject> Result { get; set; }

        long Count { get; set; }
    }
}
