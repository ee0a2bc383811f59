/*
 * Defines only integer constants describing a fixed-size entry layout for seven kinds: attribute,
 * object type, object-type attribute, tab page, attribute view info, choice list and WMMenu. For
 * each kind, a column count, a relation count and an extra count add up to the entry size. The idx
 * constants give each value's position, with idxCOL_ for columns, idxREL_ for relations and
 * idxEXT_ for the extra slot. The compiler does not check that counts, sizes and indexes agree, so
 * a change to one must be carried to the others by hand.
 */
using System;

namespace Prinemex.WebService.Common
{
    /// <summary>
    /// Every member is a const, so C# copies its value into each assembly that uses it at compile
    /// time; a changed value reaches that assembly only after it is rebuilt.
    /// </summary>
    public class PDObjectTypeBulkDefines
    {
	// Size of the bulk container parts
	public const Int32 varCount_Attribute = 15;
	public const Int32 varCount_ObjectType = 12;
	public const Int32 varCount_ObjectTypeAttribute = 13;
	public const Int32 varCount_TabPage = 8;
	public const Int32 varCount_AttributeViewInfo = 34;
	public const Int32 varCount_ChoiceList = 9;
	public const Int32 varCount_WMMenu = 13;

	// Size of the relations container parts
	public const Int32 relationCount_Attribute = 0;
	/// <summary>
	/// Attribute and ChoiceList have no relations and so no idxREL_ index; ObjectType and
	/// AttributeViewInfo each have two relation slots, and the other three kinds have one.
	/// </summary>
	public const Int32 relationCount_ObjectType = 2;
	public const Int32 relationCount_ObjectTypeAttribute = 1;
	public const Int32 relationCount_TabPage = 1;
	public const Int32 relationCount_AttributeViewInfo = 2;
	public const Int32 relationCount_ChoiceList = 0;
	public const Int32 relationCount_WMMenu = 1;

	// Size of the extend container parts
	public const Int32 extraCount_Attribute = 1;
	/// <summary>
	/// Only Attribute, ObjectType, AttributeViewInfo and WMMenu have an extra slot, and in each of
	/// these it is the NameTranslation index at the last position of the entry.
	/// </summary>
	public const Int32 extraCount_ObjectType = 1;
	public const Int32 extraCount_ObjectTypeAttribute = 0;
	public const Int32 extraCount_TabPage = 0;
	public const Int32 extraCount_AttributeViewInfo = 1;
	public const Int32 extraCount_ChoiceList = 0;
	public const Int32 extraCount_WMMenu = 1;

	// Size of one complete entry
	public const Int32 bulkSize_Attribute = varCount_Attribute +
			                 relationCount_Attribute +
			                 extraCount_Attribute;
	/// <summary>
	/// Each size sums its three counts: Attribute is 15 + 0 + 1 = 16 and ObjectType is 12 + 2 + 1 =
	/// 15, so ObjectType indexes run from 0 to 14, with columns at 0 to 11, relations at 12 and 13,
	/// and the name translation at 14.
	/// </summary>
	public const Int32 bulkSize_ObjectType = varCount_ObjectType +
                             relationCount_ObjectType +
                             extraCount_ObjectType;
	/// <summary>
	/// 13 + 1 + 0 = 14 covers indexes 0 to 13, but here the relation slot (12) sits between the
	/// columns, with DynDefaultValue as a column at 13.
	/// </summary>
	public const Int32 bulkSize_ObjectTypeAttribute = varCount_ObjectTypeAttribute +
                                     relationCount_ObjectTypeAttribute +
                                     extraCount_ObjectTypeAttribute;
	public const Int32 bulkSize_TabPage = varCount_TabPage +
                          relationCount_TabPage +
                          extraCount_TabPage;
	/// <summary>
	/// 34 + 2 + 1 = 37: columns at 0 to 33, relations at 34 and 35, and the name translation at 36.
	/// </summary>
	public const Int32 bulkSize_AttributeViewInfo = varCount_AttributeViewInfo +
                                 relationCount_AttributeViewInfo +
                                 extraCount_AttributeViewInfo;
	public const Int32 bulkSize_ChoiceList = varCount_ChoiceList +
                             relationCount_ChoiceList +
                             extraCount_ChoiceList;
	/// <summary>
	/// Written as the literal 15 instead of a sum; it equals 13 + 1 + 1 from the WMMenu counts but
	/// does not follow them if they change.
	/// </summary>
	public const Int32 bulkSize_WMMenu = 15;

	// Element indexes of the column parts
	// ---------- Col ---------------
	// Element Indexes of globals
	public const Int32 idxCOL_Global_ObjectID = 0;
	/// <summary>
	/// Positions 0 to 3 mean ID, DB ID, catalog ID and change count in all seven kinds; position 4
	/// holds flags only for Attribute, ObjectType, ObjectTypeAttribute and WMMenu, while TabPage,
	/// AttributeViewInfo and ChoiceList put other values there.
	/// </summary>
	public const Int32 idxCOL_Global_ObjectDBID = 1;
	public const Int32 idxCOL_Global_CatalogID = 2;
	public const Int32 idxCOL_Global_ChangeCount = 3;
	public const Int32 idxCOL_Global_Flags = 4;

	// Element Indexes of type Attribute
	public const Int32 idxCOL_Attribute_AttrID = 0;
	/// <summary>
	/// The fifteen columns fill positions 0 to 14; with no relations, the name translation follows
	/// at 15, the last index of a 16-value entry.
	/// </summary>
	public const Int32 idxCOL_Attribute_AttrDBID = 1;
	public const Int32 idxCOL_Attribute_CatalogID = 2;
	public const Int32 idxCOL_Attribute_ChangeCount = 3;
	public const Int32 idxCOL_Attribute_AttrFlags = 4;
	public const Int32 idxCOL_Attribute_AttrName = 5;
	public const Int32 idxCOL_Attribute_AttrType = 6;
	public const Int32 idxCOL_Attribute_TableName = 7;
	public const Int32 idxCOL_Attribute_InternalType = 8;
	public const Int32 idxCOL_Attribute_AttrSize = 9;
	public const Int32 idxCOL_Attribute_ColumnName = 10;
	public const Int32 idxCOL_Attribute_FormatString = 11;
	public const Int32 idxCOL_Attribute_ReferenceCatalogID = 12;
	public const Int32 idxCOL_Attribute_Limit = 13;
	public const Int32 idxCOL_Attribute_ColLimit = 14;
	public const Int32 idxEXT_Attribute_NameTranslation = 15;

	// Element Indexes of type ObjectType
	public const Int32 idxCOL_ObjectType_ObjectTypeID = 0;
	public const Int32 idxCOL_ObjectType_ObjectTypeDBID = 1;
	public const Int32 idxCOL_ObjectType_CatalogID = 2;
	public const Int32 idxCOL_ObjectType_ChangeCount = 3;
	public const Int32 idxCOL_ObjectType_Flags = 4;
	public const Int32 idxCOL_ObjectType_DocTypeName = 5;
	public const Int32 idxCOL_ObjectType_Script = 6;
	public const Int32 idxCOL_ObjectType_EditPool = 7;
	public const Int32 idxCOL_ObjectType_ArchivePool = 8;
	public const Int32 idxCOL_ObjectType_EditPeriod = 9;
	public const Int32 idxCOL_ObjectType_ArchivePeriod = 10;
	public const Int32 idxCOL_ObjectType_ReferenceCatalogID = 11;
	/// <summary>
	/// The two relation slots directly follow the last column at 11.
	/// </summary>
	public const Int32 idxREL_ObjectType_TabPage = 12;
	public const Int32 idxREL_ObjectType_ObjectTypeAttribute = 13;
	public const Int32 idxEXT_ObjectType_NameTranslation = 14;

	// Element Indexes of type ObjectTypeAttribute
	public const Int32 idxCOL_ObjectTypeAttribute_ObjectTypeAttrID = 0;
	public const Int32 idxCOL_ObjectTypeAttribute_ObjectTypeAttrDBID = 1;
	public const Int32 idxCOL_ObjectTypeAttribute_CatalogID = 2;
	public const Int32 idxCOL_ObjectTypeAttribute_ChangeCount = 3;
	public const Int32 idxCOL_ObjectTypeAttribute_Flags = 4;
	public const Int32 idxCOL_ObjectTypeAttribute_ObjectTypeID = 5;
	public const Int32 idxCOL_ObjectTypeAttribute_ObjectTypeDBID = 6;
	public const Int32 idxCOL_ObjectTypeAttribute_AttrID = 7;
	public const Int32 idxCOL_ObjectTypeAttribute_AttrDBID = 8;
	public const Int32 idxCOL_ObjectTypeAttribute_Script = 9;
	public const Int32 idxCOL_ObjectTypeAttribute_DefaultViewConfig = 10;
	public const Int32 idxCOL_ObjectTypeAttribute_DefaultValue = 11;
	/// <summary>
	/// Placed before the last column, so the 13 columns take positions 0 to 11 and 13.
	/// </summary>
	public const Int32 idxREL_ObjectTypeAttribute_Attribute = 12;
	public const Int32 idxCOL_ObjectTypeAttribute_DynDefaultValue = 13;

	// Element Indexes of type TabPage
	public const Int32 idxCOL_TabPage_TabPageID = 0;
	public const Int32 idxCOL_TabPage_TabPageDBID = 1;
	public const Int32 idxCOL_TabPage_CatalogID = 2;
	public const Int32 idxCOL_TabPage_ChangeCount = 3;
	public const Int32 idxCOL_TabPage_ObjectTypeID = 4;
	public const Int32 idxCOL_TabPage_ObjectTypeDBID = 5;
	public const Int32 idxCOL_TabPage_TabOrderNumber = 6;
	public const Int32 idxCOL_TabPage_TabName = 7;
	/// <summary>
	/// The one relation takes position 8, right after the eight columns at 0 to 7, which fills the
	/// 9-value entry.
	/// </summary>
	public const Int32 idxREL_TabPage_AttributeViewInfo = 8;

	// Element Indexes of type AttributeViewInfo
	public const Int32 idxCOL_AttributeViewInfo_AttrViewInfoID = 0;
	public const Int32 idxCOL_AttributeViewInfo_AttrViewInfoDBID = 1;
	/// <summary>
	/// ChangeCount (3) is declared before CatalogID (2), but the values keep the shared order of
	/// positions 0 to 3.
	/// </summary>
	public const Int32 idxCOL_AttributeViewInfo_ChangeCount = 3;
	public const Int32 idxCOL_AttributeViewInfo_CatalogID = 2;
	public const Int32 idxCOL_AttributeViewInfo_ChoiceListID = 4;
	public const Int32 idxCOL_AttributeViewInfo_ChoiceListDBID = 5;
	public const Int32 idxCOL_AttributeViewInfo_ObjectTypeAttrID = 6;
	public const Int32 idxCOL_AttributeViewInfo_ObjectTypeAttrDBID = 7;
	public const Int32 idxCOL_AttributeViewInfo_TabPageID = 8;
	public const Int32 idxCOL_AttributeViewInfo_TabPageDBID = 9;
	public const Int32 idxCOL_AttributeViewInfo_Script = 10;
	public const Int32 idxCOL_AttributeViewInfo_ViewConfigID = 11;
	public const Int32 idxCOL_AttributeViewInfo_PosX = 12;
	public const Int32 idxCOL_AttributeViewInfo_PosY = 13;
	public const Int32 idxCOL_AttributeViewInfo_SizeX = 14;
	public const Int32 idxCOL_AttributeViewInfo_SizeY = 15;
	public const Int32 idxCOL_AttributeViewInfo_Style = 16;
	public const Int32 idxCOL_AttributeViewInfo_ExtendedStyle = 17;
	public const Int32 idxCOL_AttributeViewInfo_TabbingOrder = 18;
	public const Int32 idxCOL_AttributeViewInfo_PaneName = 19;
	public const Int32 idxCOL_AttributeViewInfo_DefaultValue = 20;
	public const Int32 idxCOL_AttributeViewInfo_ChoiceList = 21;
	public const Int32 idxCOL_AttributeViewInfo_Class = 22;
	public const Int32 idxCOL_AttributeViewInfo_Flags = 23;
	public const Int32 idxCOL_AttributeViewInfo_IntData00 = 24;
	public const Int32 idxCOL_AttributeViewInfo_IntData01 = 25;
	public const Int32 idxCOL_AttributeViewInfo_IntData02 = 26;
	public const Int32 idxCOL_AttributeViewInfo_IntData03 = 27;
	public const Int32 idxCOL_AttributeViewInfo_IntData04 = 28;
	public const Int32 idxCOL_AttributeViewInfo_StrData00 = 29;
	public const Int32 idxCOL_AttributeViewInfo_StrData01 = 30;
	public const Int32 idxCOL_AttributeViewInfo_StrData02 = 31;
	public const Int32 idxCOL_AttributeViewInfo_StrData03 = 32;
	public const Int32 idxCOL_AttributeViewInfo_StrData04 = 33;
	public const Int32 idxREL_AttributeViewInfo_ObjectTypeAttribute = 34;
	public const Int32 idxREL_AttributeViewInfo_ChoiceList = 35;
	public const Int32 idxEXT_AttributeViewInfo_NameTranslation = 36;

	// Element Indexes of type ChoiceList
	public const Int32 idxCOL_ChoiceList_ChoiceListID = 0;
	/// <summary>
	/// With no relations and no extra slot, the nine columns at 0 to 8 make up the whole 9-value
	/// entry; position 4 holds the list name, not flags.
	/// </summary>
	public const Int32 idxCOL_ChoiceList_ChoiceListDBID = 1;
	public const Int32 idxCOL_ChoiceList_CatalogID = 2;
	public const Int32 idxCOL_ChoiceList_ChangeCount = 3;
	public const Int32 idxCOL_ChoiceList_ListName = 4;
	public const Int32 idxCOL_ChoiceList_ItemType = 5;
	public const Int32 idxCOL_ChoiceList_ItemSize = 6;
	public const Int32 idxCOL_ChoiceList_ItemFormat = 7;
	public const Int32 idxCOL_ChoiceList_Items = 8;

	// Element Indexes of type WMMenu
	public const Int32 idxCOL_WMMenu_WMMenuID = 0;
	public const Int32 idxCOL_WMMenu_WMMenuDBID = 1;
	public const Int32 idxCOL_WMMenu_CatalogID = 2;
	public const Int32 idxCOL_WMMenu_ChangeCount = 3;
	public const Int32 idxCOL_WMMenu_Flags = 4;
	public const Int32 idxCOL_WMMenu_ReferenceCatalogID = 5;
	public const Int32 idxCOL_WMMenu_Name = 6;
	public const Int32 idxCOL_WMMenu_Script = 7;
	public const Int32 idxCOL_WMMenu_ShowStatus = 8;
	public const Int32 idxCOL_WMMenu_ShowNotStatus = 9;
	public const Int32 idxCOL_WMMenu_EditMode = 10;
	public const Int32 idxCOL_WMMenu_Extension = 11;
	public const Int32 idxCOL_WMMenu_ValueOrdNr = 12;
	/// <summary>
	/// The relation at 13 and the name translation at 14 fill the 15 positions that bulkSize_WMMenu
	/// gives.
	/// </summary>
	public const Int32 idxREL_WMMenu_SubObjects = 13;
	public const Int32 idxEXT_WMMenu_NameTranslation = 14;
}
}
