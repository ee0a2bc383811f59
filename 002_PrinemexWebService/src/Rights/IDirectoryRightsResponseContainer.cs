/*
 * Container returned by GetDirectoryRights: the item's identity plus three collections, one of
 * direct DirectoryRights entries and two of inheritable entries, one for files and one for
 * directories.
 */
using System.Collections.Generic;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Rights
{
    public interface IDirectoryRightsResponseContainer : IResponseContainer
    {
        IWSObjectIdentity Item { get; set; }

        ICollection<IDirectoryMemberRights> DirectoryRights { get; set; }

        ICollection<IInheritableFileMemberRights> InheritableFileRights { get; set; }

        ICollection<IInheritableDirectoryMemberRights> InheritableDirectoryRights { get; set; }
    }
}
