/*
 * Declares an interface that adds no members of its own to IItemParameter.
 */
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Rights
{
    public interface IGetDirectoryRightsParameter : IItemParameter
    {
    }
}
