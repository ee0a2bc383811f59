/*
 * Adds a string dictionary of properties attached to the request's log output.
 */
using System.Collections.Generic;

namespace Prinemex.WebService.Context
{
    public interface IRequestContext4 : IRequestContext3, IRequestContext2, IRequestContext
    {
        IDictionary<string, string> LogProperties { get; }
    }
}
