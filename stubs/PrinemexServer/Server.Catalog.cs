// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// the fixed columns (system variables) of each kind of record.
using System;
using System.Collections.Generic;

namespace PRINEMEXLib.Server
{
    internal static class Catalog
    {
        public const string FullTextColumn = "##CompleteBinaryFulltext##";
        public const string SubObjectsColumn = "SubObjects";

        public static readonly ColumnDef[] FsColumns =
        {
            Sys("dwDocID", WMObjectVariableValueType.WMVPropTypeInt64, 1),
            Sys("dwNodeLeafID", WMObjectVariableValueType.WMVPropTypeInt64, 2),
            Sys("dwCatalogID", WMObjectVariableValueType.WMVPropTypeInteger, 3),
            Sys("szLongName", WMObjectVariableValueType.WMVPropTypeString, 4),
            Sys("szUpperLongName", WMObjectVariableValueType.WMVPropTypeString, 5),
            Sys("szFile_Ext", WMObjectVariableValueType.WMVPropTypeString, 6),
            Sys("szPath", WMObjectVariableValueType.WMVPropTypeString, 7),
            Sys("szKey", WMObjectVariableValueType.WMVPropTypeString, 8),
            Sys("dwObjectTypeID", WMObjectVariableValueType.WMVPropTypeInteger, 9),
            Sys("dwVersionID", WMObjectVariableValueType.WMVPropTypeInt64, 10),
            Sys("dwVersionNumber", WMObjectVariableValueType.WMVPropTypeInteger, 11),
            Sys("szCreatorName", WMObjectVariableValueType.WMVPropTypeString, 12),
            Sys("dwSize", WMObjectVariableValueType.WMVPropTypeInt64, 13),
            Sys("decCreationTime", WMObjectVariableValueType.WMVPropTypeDateTime, 14),
            Sys("decChangedTime", WMObjectVariableValueType.WMVPropTypeDateTime, 15),
            Sys("dwFlags", WMObjectVariableValueType.WMVPropTypeInteger, 16),
            Virtual("##ObjectPath##", WMObjectVariableValueType.WMVPropTypeString, 101),
            Virtual("##ObjectTypeName##", WMObjectVariableValueType.WMVPropTypeString, 102),
            Virtual("##ObjectTypeNameTranslation##", WMObjectVariableValueType.WMVPropTypeString, 103),
            Virtual("##ObjectStatus##", WMObjectVariableValueType.WMVPropTypeInteger, 104),
            Virtual("##OwnerName##", WMObjectVariableValueType.WMVPropTypeString, 105),
            Virtual("##LockInfoUserName##", WMObjectVariableValueType.WMVPropTypeString, 106),
            Virtual("##LockInfoLockTime##", WMObjectVariableValueType.WMVPropTypeDateTime, 107),
            Virtual("##LockInfoLockType##", WMObjectVariableValueType.WMVPropTypeString, 108),
            Virtual("##WorkLockUserName##", WMObjectVariableValueType.WMVPropTypeString, 109),
            new ColumnDef(FullTextColumn, WMObjectVariableValueType.WMVPropTypeString, 3, 110) { IsFullText = true },
            new ColumnDef(SubObjectsColumn, WMObjectVariableValueType.WMVPropTypeString, 3, 111) { IsObjectList = true }
        };

        public static readonly ColumnDef[] UserColumns =
        {
            Sys("dwUserID", WMObjectVariableValueType.WMVPropTypeInt64, 1),
            Sys("szUserName", WMObjectVariableValueType.WMVPropTypeString, 2),
            Sys("szNTDomain", WMObjectVariableValueType.WMVPropTypeString, 3),
            Sys("szUserFullName", WMObjectVariableValueType.WMVPropTypeString, 4),
            Sys("dwFlags", WMObjectVariableValueType.WMVPropTypeInteger, 5),
            Virtual("##ObjectStatus##", WMObjectVariableValueType.WMVPropTypeInteger, 6)
        };

        public static readonly ColumnDef[] GroupColumns =
        {
            Sys("dwGroupID", WMObjectVariableValueType.WMVPropTypeInt64, 1),
            Sys("szGroupName", WMObjectVariableValueType.WMVPropTypeString, 2),
            Sys("szNTDomain", WMObjectVariableValueType.WMVPropTypeString, 3),
            Sys("dwFlags", WMObjectVariableValueType.WMVPropTypeInteger, 4),
            Virtual("##ObjectStatus##", WMObjectVariableValueType.WMVPropTypeInteger, 5)
        };

        public static readonly ColumnDef[] MembershipColumns =
        {
            Sys("dwUserOrGroupID", WMObjectVariableValueType.WMVPropTypeInt64, 1),
            Sys("dwGroupID", WMObjectVariableValueType.WMVPropTypeInt64, 2)
        };

        public static readonly ColumnDef[] AttributeColumns =
        {
            Sys("dwAttributeID", WMObjectVariableValueType.WMVPropTypeInt64, 1),
            Sys("szColumnName", WMObjectVariableValueType.WMVPropTypeString, 2),
            Sys("szAttrName", WMObjectVariableValueType.WMVPropTypeString, 3),
            Sys("dwAttrType", WMObjectVariableValueType.WMVPropTypeInteger, 4),
            Sys("dwAttrFlags", WMObjectVariableValueType.WMVPropTypeInteger, 5),
            Sys("dwLimit", WMObjectVariableValueType.WMVPropTypeInteger, 6),
            Sys("dwAttrSize", WMObjectVariableValueType.WMVPropTypeInteger, 7),
            Sys("dwInternalType", WMObjectVariableValueType.WMVPropTypeInteger, 8),
            Sys("szFormatString", WMObjectVariableValueType.WMVPropTypeString, 9),
            Sys("dwReferenceCatalogID", WMObjectVariableValueType.WMVPropTypeInteger, 10),
            Virtual("##NameTranslation##", WMObjectVariableValueType.WMVPropTypeString, 11)
        };

        public static readonly ColumnDef[] TypeColumns =
        {
            Sys("dwObjectTypeID", WMObjectVariableValueType.WMVPropTypeInteger, 1),
            Sys("szDocTypeName", WMObjectVariableValueType.WMVPropTypeString, 2),
            Sys("dwCatalogID", WMObjectVariableValueType.WMVPropTypeInteger, 3),
            Sys("dwReferenceCatalogID", WMObjectVariableValueType.WMVPropTypeInteger, 4),
            Sys("dwFlags", WMObjectVariableValueType.WMVPropTypeInteger, 5),
            Virtual("##NameTranslation##", WMObjectVariableValueType.WMVPropTypeString, 6)
        };

        public static readonly ColumnDef[] HistoryColumns =
        {
            Sys("decTimeStamp", WMObjectVariableValueType.WMVPropTypeDateTime, 1),
            Sys("szUserName", WMObjectVariableValueType.WMVPropTypeString, 2),
            Sys("szAction", WMObjectVariableValueType.WMVPropTypeString, 3),
            Sys("szComment", WMObjectVariableValueType.WMVPropTypeString, 4)
        };

        public static readonly ColumnDef[] AccessColumns =
        {
            Sys("dwFlags", WMObjectVariableValueType.WMVPropTypeInteger, 1),
            Sys("dwAccessRight", WMObjectVariableValueType.WMVPropTypeInteger, 2),
            Sys("dwUserOrGroupID", WMObjectVariableValueType.WMVPropTypeInt64, 3)
        };

        public static ColumnDef Find(IEnumerable<ColumnDef> columns, string name)
        {
            foreach (var column in columns)
            {
                if (string.Equals(column.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return column;
                }
            }

            return null;
        }

        private static ColumnDef Sys(string name, WMObjectVariableValueType type, int id)
        {
            return new ColumnDef(name, type, 1, id);
        }

        private static ColumnDef Virtual(string name, WMObjectVariableValueType type, int id)
        {
            return new ColumnDef(name, type, 3, id);
        }
    }
}
