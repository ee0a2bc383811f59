// Stand-in for the Prinemex server's COM interop library PRINEMEXLib: its enumerations.
// Only the members the web service uses; aliases of one meaning share one value.
using System;

namespace PRINEMEXLib
{
    /// <summary>Entities; the numbers equal the web service enum Prinemex.WebService.Objects.Entity.</summary>
    public enum WMEntity
    {
        eWMEntity_Any = 0,
        Document = 1,
        WMEntityDocument = 1,
        eWMEntity_Document = 1,
        Directory = 2,
        WMEntityAttribute = 3,
        WMEntityHistory = 4,
        ObjectType = 10,
        WMEntityObjectType = 10,
        WMEntUser = 18,
        WM_ENTITY_USER = 18,
        ENTITY_WMUSER = 18,
        WMEntUserGroup = 22,
        ENTITY_WMGROUP = 22,
        WMGroup = 22,
        WMEntityAccessRight = 24,
        WMUserOrGroup = 27,
        WMEntityCustomDataDefinition = 35,
        WMEntityCopyAccessRight = 36,
        WMEntityEventSchedule = 38,
        WMEntityNodeLeaf = 49,
        WMEntityObject = 255,
        WMEntityCatalogEntry = 255,
        WMUserOrGroup2Group = 270,
        WMEntUnknown = 2001,
        WMEntityNone = 2001
    }

    /// <summary>Value types of object variables; the vector bit (0x1000) is OR'd onto a scalar type.</summary>
    [Flags]
    public enum WMObjectVariableValueType
    {
        WMVPropTypeNotSet = 0,
        wmovvtUndefined = 0,
        WMValueNONE = 0,
        OBJECT_VARIABLE_TYPE_EMPTY = 0,
        WMPROPERTYVALUE_TYPE_UNKNOWN = 0,
        WMVPropTypeString = 1,
        WMObjectVariableTypeString = 1,
        wmovvtString = 1,
        WMVPropTypeInteger = 2,
        WMObjectVariableTypeInteger = 2,
        WMVPropTypeFloat = 3,
        WMObjectVariableTypeDouble = 3,
        WMVPropTypeDate = 4,
        WMObjectVariableTypeDate = 4,
        WMVPropTypeBoolean = 5,
        WMObjectVariableTypeBool = 5,
        WMVPropTypeCurrency = 6,
        WMObjectVariableTypeMonetary = 6,
        WMVPropTypeTime = 7,
        WMObjectVariableTypeTime = 7,
        WMVPropTypeDecimal = 8,
        WMObjectVariableTypeFloat = 8,
        WMVPropTypeDateTime = 9,
        WMObjectVariableTypeDateAndTime = 9,
        WMVPropTypeInt64 = 10,
        WMObjectVariableTypeLong = 10,
        /// <summary>A date and time held as a decimal (the server offers no column of this kind).</summary>
        WMValueDATETIME = 11,
        WMVPropTypeMask = 0x0FFF,
        WMVPropTypeArray = 0x1000,
        WMObjectVariableTypeListMask = 0x1000,
        List = 0x1000
    }

    [Flags]
    public enum WMObjectStatus
    {
        Null = 0,
        WMObjectStatusNone = 0,
        WMObjectStatusStubPart = 0x1,
        WMObjectStatusTypeDeclared = 0x2,
        WMObjectStatusAdministrator = 0x4,
        WMOSAdminARight = 0x8,
        WMOSAdminBRight = 0x10,
        WM_OS_ADMIN_ACCESS_224 = 0xE0,
        WMOBJ_STATUS_LIFECYCLE_ARCHIVED = 0x100
    }

    /// <summary>Edit modes; cast to int for LockFor / IsLockedFor / IsEditableFor.</summary>
    [Flags]
    public enum WMObjectEditMode
    {
        WMObjectEditModeEditTheAbsolutelyNothing = 0,
        WMObjectEditModeEditTheFile = 0x1,
        WMObjectEditModeEditTheIndex = 0x2,
        WMObjectEditModeEditTheObjectType = 0x4,
        WMObjectEditModeNormal = 0x1F,
        WMObjectEditModeEditRevisionSave = 0x08000000
    }

    public enum WMObjectLockFor
    {
        WMLockForEdit = 1
    }

    public enum WMObjectStreamOpenMode
    {
        WM_STREAM_READ = 0,
        WMStreamModeReadWrite = 2
    }

    /// <summary>Search operators; the numbers equal the web service enum SearchOperator.</summary>
    public enum WMSearchOperator
    {
        wmUndefined = 0,
        wmEQ = 1,
        wmNE = 2,
        wmLT = 3,
        wmGT = 4,
        wmLE = 5,
        wmGE = 6,
        wmLike = 7,
        wmBitSet = 8,
        wmBitNotSet = 9,
        wmIn = 10,
        wmNotIn = 11,
        wmExists = 12,
        wmNotExists = 13,
        wmNotLike = 14,
        wmInSubTree = 15,
        wmNotInSubTree = 16,
        wmSetExactMatch = 17,
        wmNotSetExactMatch = 18,
        wmSetMatchesAny = 19,
        wmNotSetMatchesAny = 20,
        wmSetMatchesAll = 21,
        wmNotSetMatchesAll = 22,
        wmFulltextSpecial = 23,
        wmBetween = 24,
        wmBetweenEqual = 25
    }

    /// <summary>Search relations; the numbers equal the web service enum SearchRelation.</summary>
    public enum WMSearchRelation
    {
        wmUndefined = 0,
        wmAnd = 1,
        wmOr = 2
    }

    public enum WMSearchValueType
    {
        wmsvtNormal = 0,
        wmsvtFullText = 1,
        wmsvtWMObject = 2
    }

    [Flags]
    public enum WMSearchMode
    {
        WMSearchModeSync = 0,
        WMSearchModeAsync = 1,
        WMSearchModeOmitCount = 2
    }

    public enum WMCatalogIndex
    {
        WMIndexName = 1,
        WMIndexVariable = 2
    }

    public enum WMSearchTermInfoFlag
    {
        WMFlagSearchTermInfoWithUserGroupInfo = 0x10
    }

    public enum WMAttributeFlag
    {
        WMAttrFlagNone = 0,
        WMFlagNone = 0,
        WMFlagHidden = 1,
        WMFlagIndex = 2
    }

    [Flags]
    public enum WMAttributeTypeFlag
    {
        WMAttrTypeFlagObject = 0x1,
        WMAttrTypeFlagVariable = 0x2,
        WMAttrTypeFlagAll = 0x3,
        WMAttrTypeFlagAlwaysModifiable = 0x4
    }

    [Flags]
    public enum WMTypeAttributeFlags
    {
        WMTYPEATTRIBUTE_MANDATORY = 0x1,
        WMTYPEATTRIBUTE_READONLY = 0x2,
        WMTYPEATTRIBUTE_ONCE_EDITABLE = 0x4,
        WMTYPEATTRIBUTE_ALWAYS_MODIFIABLE = 0x8
    }

    public enum WMAccessRight
    {
        WMACCESS_NONE = 0
    }

    [Flags]
    public enum WMAccessRightFlag
    {
        DisableBranch = 0x1,
        IsCopyAccessRightForFile = 0x2,
        IsCopyAccessRightForFolder = 0x4
    }

    public enum WMLifeCycleType
    {
        InsertRetention = 1,
        ArchiveRetention = 2
    }

    /// <summary>Period bases; the numbers equal the web service enum LifecyclePeriodBases.</summary>
    public enum WMLifeCyclePeriodBase
    {
        UnknownPeriodBase = 0,
        EndEditPeriod = 0x0001,
        Created = 0x4000,
        Updated = 0x8000,
        EndPreviousPeriod = 0x10000
    }

    /// <summary>Period units; the numbers equal the web service enum LifecyclePeriodUnits.</summary>
    public enum WMLifeCyclePeriodUnit
    {
        Day = 0x01000000,
        Week = 0x02000000,
        Month = 0x04000000,
        Year = 0x08000000
    }

    /// <summary>Period norms; the numbers equal the web service enum LifecyclePeriodNorms.</summary>
    public enum WMLifeCyclePeriodNorm
    {
        None = 0x00020000,
        MonthFirst = 0x00040000,
        MonthLast = 0x00080000,
        QuarterFirst = 0x00100000,
        QuarterLast = 0x00200000,
        YearFirst = 0x00400000,
        YearLast = 0x00800000
    }

    /// <summary>Locking operations (cast to int for LockFor / IsLockedFor / IsEditableFor).</summary>
    public enum WMConstLocking
    {
        wmLockingCheckOut = 0x00100000,
        wmLockingCheckIn = 0x00200000,
        wmLockingUndoCheckOut = 0x00400000,
        wmLockingArchive = 0x00800000,
        wmLockingWorkLockSet = 0x01000000,
        wmLockingCreateHistory = 0x02000000
    }

    public enum WMConstUnpublish
    {
        wmUnpublishMakeHidden = 1
    }

    [Flags]
    public enum WMEventFlags
    {
        WMEventFlagNone = 0
    }
}
