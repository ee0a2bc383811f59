/*
 * Container returned by GetFileRights: the item's identity and its per-member FileRights entries,
 * with no inheritable collections.
 */
using System.Collections.Generic;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Rights
{
    public interface IFileRightsResponseContainer : IResponseContainer
    {
        IWSObjectIdentity Item { get; set; }

        ICollection<IFileMemberRights> FileRights { get; set; }
    }
}
