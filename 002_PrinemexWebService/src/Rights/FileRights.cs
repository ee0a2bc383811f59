using System;

namespace Prinemex.WebService.Rights
{
    [Flags]
    public enum FileRights
    {
        Undefined = (int)WSAccessRights.WMAccessRightUndefined,
        Read = (int)WSAccessRights.WMAccessRightRead,
        SetRight = (int)WSAccessRights.WMAccessRightAdmin,
        IndexWrite = (int)WSAccessRights.WMAccessRightIndexWrite,
        FileWrite = (int)WSAccessRights.WMAccessRightSystemWrite,
        ProhibitDataRead = (int)WSAccessRights.WMAccessRightNoContentRead,
        Subscribe = (int)WSAccessRights.WMAccessRightSubscribe
    }
}
