/*
 * Extends the request context with an object cache for the request.
 */
using Prinemex.WebService.Caching;

namespace Prinemex.WebService.Context
{
    public interface IRequestContext3 : IRequestContext2, IRequestContext
    {
        IObjectCache Cache { get; }
    }
}
