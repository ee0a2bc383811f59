/*
 * Per-request state: the Prinemex connection serving the request and an optional locale ID, which
 * is null when unset.
 */
using System.Collections.Concurrent;
using Prinemex.WebService.Connection;
using PRINEMEXLib;
using Prinemex.WebService.Caching;

namespace Prinemex.WebService.Context
{
    public interface IRequestContext
    {
        int? LCID { get; set; }
        IPrinemexConnection RequestConnection { get; set; }
    }
}
