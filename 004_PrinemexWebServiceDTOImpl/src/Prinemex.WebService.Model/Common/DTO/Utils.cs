/*
 * Provides a helper that reports whether a sequence of response containers holds any container
 * with errors.
 */
using System.Collections.Generic;
using System.Linq;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Common.DTO.Impl
{
    public static class Utils
    {
        public static bool HasErrors(IEnumerable<ResponseContainerDTO> responseContainers)
        {
            // Null or empty input gives false.
            return null != responseContainers && 0 != responseContainers.Count() && null != responseContainers.FirstOrDefault(responseContainer => responseContainer.HasErrors);
        }
    }
}
