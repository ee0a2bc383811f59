/*
 * Input to UpdateFileRights: the IItemParameter members plus FileRights entries, matching
 * IFileRightsResponseContainer.
 */
using System.Collections.Generic;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Rights
{
    public interface IUpdateFileRightsParameter : IItemParameter
    {
        ICollection<IFileMemberRights> FileRights { get; set; }
    }
}
