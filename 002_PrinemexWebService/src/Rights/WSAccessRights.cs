namespace Prinemex.WebService.Rights
{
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
        WMAccessRightExRights = 504,
        WMAccessRightAllExRights = 511,
        WMAccessRightAllDocRights = 415,
        WMAccessRightFolderOnlyRights = 96,
        WMAccessRightDocCopyRight = 16777216,
        WMAccessRightDirCopyRight = 33554432,
        WMAccessRightOnlyAccessRight = 67108864,
        WMAccessRightAllFlags = 117440512,
        WMAccessRightRightsMask = 16777215,
        WMAccessRightFlagsMask = 2130706432
    }
}
