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
        /// <summary>
        /// FileWrite has the same value (16) as DirectoryWrite.
        /// </summary>
        FileWrite = (int)WSAccessRights.WMAccessRightSystemWrite,
        ProhibitDataRead = (int)WSAccessRights.WMAccessRightNoContentRead,
        Subscribe = (int)WSAccessRights.WMAccessRightSubscribe,

        // Names used by the rights implementation; each one is the server bit of the same meaning.
        Execute = Read,
        ReadRights = Read,
        Write = (int)WSAccessRights.WMAccessRightWrite,
        Overwrite = Write,
        ChangeRights = SetRight,
        Delete = FileWrite,
        /// <summary>
        /// Create is 2 | 16 = 18, so a Create value also tests true for Write, Overwrite and
        /// Delete.
        /// </summary>
        Create = Write | FileWrite
    }
}
