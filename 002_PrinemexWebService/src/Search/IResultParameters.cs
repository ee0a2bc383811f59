/*
 * Request for the results of an earlier search: a SearchId Guid, integer Amount and Offset, and a
 * DisposeResult flag.
 */
using System;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Search
{
    public interface IResultParameters : IParameterBase
    {
        Guid SearchId { get; set; }

        int Amount { get; set; }

        int Offset { get; set; }

        bool DisposeResult { get; set; }
    }
}
