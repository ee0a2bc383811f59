/*
 * Declares an interface that adds nothing beyond the members of IItemParameter.
 */
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Rights
{
    public interface IGetFileRightsParameter : IItemParameter
    {
    }
}
