/*
 * Identifies a web service context by a Guid.
 */
using System;

namespace Prinemex.WebService.Impl.Context
{
    public interface IWebServiceContext
    {
        Guid ContextIdentifier { get; }
    }
}
