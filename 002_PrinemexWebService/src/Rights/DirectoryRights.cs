using System;

namespace Prinemex.WebService.Rights
{
    [Flags]
    public enum DirectoryRights
    {
        Undefined = (int)WSAccessRights.WMAccessRightUndefined,
        Read = (int)WSAccessRights.WMAccessRightRead,
        SetRight = (int)WSAccessRights.WMAccessRightAdmin,
        IndexWrite = (int)WSAccessRights.WMAccessRightIndexWrite,
        DirectoryWrite = (int)WSAccessRights.WMAccessRightSystemWrite,
        FileCreate = (int)WSAccessRights.WMAccessRightDocContent,
        DirectoryCreate = (int)WSAccessRights.WMAccessRightDirContent,
        ProhibitListDirectory = (int)WSAccessRights.WMAccessRightNoContentRead,
        Subscribe = (int)WSAccessRights.WMAccessRightSubscribe
    }
}
