/*
 * Adds a request identifier, both as a Guid and in a short string form.
 */
using System;

namespace Prinemex.WebService.Context
{
    public interface IRequestContext2 : IRequestContext
    {
        string RequestContextIdShort { get; }
        Guid RequestContextId { get; }
    }
}
