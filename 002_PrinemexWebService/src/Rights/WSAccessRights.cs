namespace Prinemex.WebService.Rights
{
    /// <summary>
    /// Bit masks without [Flags]: a combination prints by name only if it equals a declared member,
    /// otherwise as a number.
    /// </summary>
    public enum WSAccessRights
    {
        WMAccessRightUndefined = 0,
        WMAccessRightRead = 1,
        WMAccessRightWrite = 2,
        WMAccessRightAdmin = 4,
        WMAccessRightAllRights = 7,
        WMAccessRightIndexWrite = 8,
        WMAccessRightSystemWrite = 16,
        WMAccessRightDocContent = 32,
        WMAccessRightDirContent = 64,
        WMAccessRightNoContentRead = 128,
        WMAccessRightSubscribe = 256,
        /// <summary>
        /// 504 is 8+16+32+64+128+256, every right above Read, Write and Admin.
        /// </summary>
        WMAccessRightExRights = 504,
        WMAccessRightAllExRights = 511,
        /// <summary>
        /// 415 is 511 without the folder-only bits 32 and 64.
        /// </summary>
        WMAccessRightAllDocRights = 415,
        WMAccessRightFolderOnlyRights = 96,
        WMAccessRightDocCopyRight = 16777216,
        WMAccessRightDirCopyRight = 33554432,
        WMAccessRightOnlyAccessRight = 67108864,
        WMAccessRightAllFlags = 117440512,
        /// <summary>
        /// The low 24 bits (0xFFFFFF) hold rights; the copy and access-only flags lie above them.
        /// </summary>
        WMAccessRightRightsMask = 16777215,
        /// <summary>
        /// 0x7F000000, bits 24 to 30; it also covers IsValidEntry (0x40000000), which AllFlags
        /// leaves out.
        /// </summary>
        WMAccessRightFlagsMask = 2130706432,

        // Names used by the rights implementation (member rights of files, directories and object types).
        // They are the same server bits as the WMAccessRight* values above.
        None = WMAccessRightUndefined,
        Read = WMAccessRightRead,
        // 2 = (Write / Delete) und (Create / Overwrite) und (CreateDirectory / DeleteDirectory)
        Write = WMAccessRightWrite,
        Overwrite = WMAccessRightWrite,
        Change = WMAccessRightWrite,
        Insert = WMAccessRightWrite,
        ChangeRights = WMAccessRightAdmin,
        /// <summary>
        /// Destroy shares bit 4 with ChangeRights, so the two cannot be granted separately.
        /// </summary>
        Destroy = WMAccessRightAdmin,
        Delete = WMAccessRightSystemWrite,
        Create = WMAccessRightDocContent,
        // 96 = (CreateDirectory / DeleteDirectory)
        CreateDirectory = WMAccessRightFolderOnlyRights,
        DeleteDirectory = WMAccessRightFolderOnlyRights,
        Folder = WMAccessRightFolderOnlyRights,
        // 7 = Read, Write and ChangeRights
        All = WMAccessRightAllRights,
        FullControl = WMAccessRightAllRights,
        // 504 = all extended rights
        Profiles = WMAccessRightExRights,
        // 415 = all rights a document can have
        InheritablePermission = WMAccessRightAllDocRights,
        // flag bits of an access right entry
        CopyRightForFile = WMAccessRightDocCopyRight,
        InheritableFilePermission = WMAccessRightDocCopyRight,
        CopyRightForFolder = WMAccessRightDirCopyRight,
        InheritableDirectoryPermission = WMAccessRightDirCopyRight,
        IsValidEntry = 1073741824
    }
}
