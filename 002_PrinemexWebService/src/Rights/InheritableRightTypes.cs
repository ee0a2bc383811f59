namespace Prinemex.WebService.Rights
{
    public enum InheritableRightTypes
    {
        Undefined = 0,
        FileRights = 1,
        DirectoryRights = 2
    }
}
