/*
 * File rights entry: an IMemberRights whose rights are FileRights flags.
 */
namespace Prinemex.WebService.Rights
{
    public interface IFileMemberRights : IMemberRights
    {
        FileRights Rights { get; set; }
    }
}
