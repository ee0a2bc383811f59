/*
 * Directory rights entry: an IMemberRights whose rights are DirectoryRights flags.
 */
namespace Prinemex.WebService.Rights
{
    public interface IDirectoryMemberRights : IMemberRights
    {
        DirectoryRights Rights { get; set; }
    }
}
