/*
 * Declares an interface that adds no members of its own to IFileMemberRights.
 */
namespace Prinemex.WebService.Rights
{
    public interface IInheritableFileMemberRights : IFileMemberRights
    {
    }
}
