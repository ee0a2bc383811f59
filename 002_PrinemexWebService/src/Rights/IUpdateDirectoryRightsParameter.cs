/*
 * Input to UpdateDirectoryRights: the IItemParameter members plus the same three rights
 * collections that IDirectoryRightsResponseContainer carries, so collections read by a Get can be
 * passed back as they are typed.
 */
using System.Collections.Generic;
using Prinemex.WebService.Common;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Rights
{
    public interface IUpdateDirectoryRightsParameter : IItemParameter
    {
        ICollection<IDirectoryMemberRights> DirectoryRights { get; set; }

        ICollection<IInheritableFileMemberRights> InheritableFileRights { get; set; }

        ICollection<IInheritableDirectoryMemberRights> InheritableDirectoryRights { get; set; }
    }
}
