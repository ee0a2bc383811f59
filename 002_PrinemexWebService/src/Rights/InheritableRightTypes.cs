/*
 * A plain enum, not flags: Undefined is 0, FileRights 1 and DirectoryRights 2, with None, File and
 * Directory as aliases.
 */
namespace Prinemex.WebService.Rights
{
    public enum InheritableRightTypes
    {
        Undefined = 0,
        FileRights = 1,
        DirectoryRights = 2,

        None = Undefined,
        File = FileRights,
        Directory = DirectoryRights
    }
}
