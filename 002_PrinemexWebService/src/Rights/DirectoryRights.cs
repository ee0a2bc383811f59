/*
 * Flags enum whose members reuse WSAccessRights bit values, so a DirectoryRights value casts to
 * and from the server bits without translation. Single bits come first, then aliases and
 * combinations. Several aliases share one value, so ToString cannot tell them apart.
 */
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
        Subscribe = (int)WSAccessRights.WMAccessRightSubscribe,

        // Names used by the rights implementation; each one is the server bit of the same meaning.
        Execute = Read,
        ReadRights = Read,
        Write = (int)WSAccessRights.WMAccessRightWrite,
        Overwrite = Write,
        ChangeRights = SetRight,
        Delete = DirectoryWrite,
        Create = FileCreate,
        /// <summary>
        /// CreateDirectory and DeleteDirectory are both 32 | 64 = 96, the same bits as
        /// WSAccessRights.CreateDirectory, so a test for one also passes for the other.
        /// </summary>
        CreateDirectory = FileCreate | DirectoryCreate,
        DeleteDirectory = FileCreate | DirectoryCreate,
        /// <summary>
        /// All is 1 | 2 | 4 | 16 | 32 | 64 = 119; it leaves out IndexWrite, ProhibitListDirectory
        /// and Subscribe.
        /// </summary>
        All = Read | Write | SetRight | DirectoryWrite | FileCreate | DirectoryCreate
    }
}
