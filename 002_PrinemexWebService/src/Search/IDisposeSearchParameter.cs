/*
 * Parameter that names, by Guid, the search result to dispose of.
 */
using System;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Search
{
    public interface IDisposeSearchParameter : IParameterBase
    {
        Guid ResultId { get; set; }
    }
}
