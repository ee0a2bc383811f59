/*
 * Declares an interface that adds no members of its own to IDirectoryMemberRights.
 */
namespace Prinemex.WebService.Rights
{
    public interface IInheritableDirectoryMemberRights : IDirectoryMemberRights
    {
    }
}
