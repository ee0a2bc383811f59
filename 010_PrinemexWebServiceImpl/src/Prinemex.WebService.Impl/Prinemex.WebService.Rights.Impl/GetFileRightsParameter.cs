/*
 * Request parameter for reading file rights; it adds nothing to ItemParameter.
 */
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Rights.Impl
{
    public class GetFileRightsParameter : ItemParameter, IGetFileRightsParameter
    {
    }
}
