// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// PerformAction("WMObjecttypeBulkDescription"), the nested arrays that describe an object type with its
// index mask (laid out as PDObjectTypeBulkDefines).
using System.Collections.Generic;
using System.Linq;

namespace PRINEMEXLib.Server
{
    /// <summary>
    /// Object type: object[15] (columns 0-11, 12 tab page relation, 13 type-attribute relation, 14 name translation).
    /// Tab page: object[9, 1] (8 = attribute view infos). View infos: object[37, rows] (34 = type attribute,
    /// 35 = choice list, 36 = name translation); the first row is the tab page itself (class 1000), then a label and
    /// a control per attribute. Type attributes: object[16, rows] (12 = attribute, 15 = the type's display name).
    /// Attribute: object[16, 1]. Choice list: object[9, 1] (0 = id as Int64, 8 = the items).
    /// </summary>
    internal static class BulkDescription
    {
        private const int ClassTabPage = 1000;
        private const int ClassLabel = 2;
        private const int ClassEntryField = 4;
        private const int ClassCheckBox = 7;
        private const int ClassListBox = 8;
        private const int ClassComboBox = 9;
        private const int ClassDatePicker = 11;
        private const int ClassTimePicker = 17;
        private const int ClassDateTimePicker = 18;

        public static object[] Build(TypeDef type)
        {
            var result = new object[15];
            result[0] = (int)type.Id;
            result[1] = (int)type.Id;
            result[2] = (int)WMEntity.WMEntityObjectType;
            result[3] = 0;
            result[4] = type.Flags;
            result[5] = type.TypeName;
            result[6] = string.Empty;
            result[7] = string.Empty;
            result[8] = string.Empty;
            result[9] = type.EditPeriod;
            result[10] = type.ArchivePeriod;
            result[11] = (int)type.ReferenceEntity;
            result[12] = TabPage(type);
            result[13] = TypeAttributes(type, type.Attributes);
            result[14] = type.DisplayName ?? type.TypeName;
            return result;
        }

        private static object[,] TabPage(TypeDef type)
        {
            long tabPageId = 1;
            var page = new object[9, 1];
            page[0, 0] = tabPageId;
            page[1, 0] = tabPageId;
            page[2, 0] = 7;
            page[3, 0] = 0;
            page[4, 0] = (int)type.Id;
            page[5, 0] = (int)type.Id;
            page[6, 0] = 0;
            page[7, 0] = type.DisplayName ?? type.TypeName;
            page[8, 0] = type.Attributes.Count == 0 ? null : ViewInfos(type, (int)tabPageId);
            return page;
        }

        private static object[,] ViewInfos(TypeDef type, int tabPageId)
        {
            var rows = new List<object[]>();
            object[] tab = EmptyRow(rows.Count + 1, tabPageId);
            tab[12] = 0;
            tab[13] = 0;
            tab[14] = 600;
            tab[15] = (type.Attributes.Count * 30) + 40;
            tab[19] = "TabPage" + tabPageId;
            tab[22] = ClassTabPage;
            tab[36] = type.DisplayName ?? type.TypeName;
            rows.Add(tab);

            int line = 0;
            foreach (TypeAttribute typeAttribute in type.Attributes)
            {
                AttributeDef attribute = typeAttribute.Attribute;
                string title = string.IsNullOrEmpty(typeAttribute.DisplayName) ? attribute.DisplayName ?? attribute.AttrName : typeAttribute.DisplayName;
                int y = 10 + (line * 30);

                object[] label = EmptyRow(rows.Count + 1, tabPageId);
                label[12] = 10;
                label[13] = y;
                label[14] = 150;
                label[15] = 20;
                label[18] = line * 2;
                label[19] = title;
                label[22] = ClassLabel;
                label[36] = title;
                rows.Add(label);

                object[] control = EmptyRow(rows.Count + 1, tabPageId);
                bool vector = (attribute.Type & WMObjectVariableValueType.WMVPropTypeArray) != 0;
                control[12] = 170;
                control[13] = y;
                control[14] = 250;
                control[15] = vector ? 60 : 20;
                control[18] = (line * 2) + 1;
                control[19] = attribute.Column;
                control[22] = ControlClass(attribute, typeAttribute.ChoiceList != null);
                control[23] = (vector ? 1 : 0) | ((typeAttribute.Flags & WMTypeAttributeFlags.WMTYPEATTRIBUTE_READONLY) != 0 ? 4 : 0);
                control[34] = TypeAttributes(type, new[] { typeAttribute });
                control[35] = typeAttribute.ChoiceList == null ? null : ChoiceList(typeAttribute.ChoiceList);
                control[36] = title;
                rows.Add(control);
                line++;
            }

            var result = new object[37, rows.Count];
            for (int row = 0; row < rows.Count; row++)
            {
                for (int column = 0; column < 37; column++)
                {
                    result[column, row] = rows[row][column];
                }
            }

            return result;
        }

        private static int ControlClass(AttributeDef attribute, bool hasChoiceList)
        {
            if ((attribute.Type & WMObjectVariableValueType.WMVPropTypeArray) != 0)
            {
                return ClassListBox;
            }

            if (hasChoiceList)
            {
                return ClassComboBox;
            }

            switch (attribute.Type & WMObjectVariableValueType.WMVPropTypeMask)
            {
                case WMObjectVariableValueType.WMVPropTypeBoolean:
                    return ClassCheckBox;
                case WMObjectVariableValueType.WMVPropTypeDate:
                    return ClassDatePicker;
                case WMObjectVariableValueType.WMVPropTypeTime:
                    return ClassTimePicker;
                case WMObjectVariableValueType.WMVPropTypeDateTime:
                    return ClassDateTimePicker;
                default:
                    return ClassEntryField;
            }
        }

        private static object[] EmptyRow(long id, int tabPageId)
        {
            var row = new object[37];
            row[0] = id;
            row[1] = id;
            row[2] = 9;
            row[3] = 0;
            row[4] = 0L;
            row[5] = 0L;
            row[6] = 0L;
            row[7] = 0L;
            row[8] = tabPageId;
            row[9] = tabPageId;
            row[10] = string.Empty;
            row[11] = tabPageId;
            for (int i = 12; i <= 18; i++)
            {
                row[i] = 0;
            }

            row[19] = string.Empty;
            row[20] = null;
            row[21] = string.Empty;
            row[22] = 0;
            row[23] = 0;
            for (int i = 24; i <= 28; i++)
            {
                row[i] = 0;
            }

            row[26] = -1;
            row[27] = -1;
            for (int i = 29; i <= 33; i++)
            {
                row[i] = string.Empty;
            }

            return row;
        }

        private static object[,] TypeAttributes(TypeDef type, IList<TypeAttribute> typeAttributes)
        {
            var result = new object[16, typeAttributes.Count];
            for (int row = 0; row < typeAttributes.Count; row++)
            {
                TypeAttribute typeAttribute = typeAttributes[row];
                result[0, row] = typeAttribute.Id;
                result[1, row] = typeAttribute.Id;
                result[2, row] = 8;
                result[3, row] = 0;
                result[4, row] = (int)typeAttribute.Flags;
                result[5, row] = (int)type.Id;
                result[6, row] = (int)type.Id;
                result[7, row] = typeAttribute.Attribute.Id;
                result[8, row] = typeAttribute.Attribute.Id;
                result[9, row] = string.Empty;
                result[10, row] = 0;
                result[11, row] = Conv.Copy(typeAttribute.DefaultValue);
                result[12, row] = Attribute(typeAttribute.Attribute);
                result[13, row] = string.Empty;
                result[14, row] = string.Empty;
                result[15, row] = typeAttribute.DisplayName ?? string.Empty;
            }

            return result;
        }

        private static object[,] Attribute(AttributeDef attribute)
        {
            var result = new object[16, 1];
            result[0, 0] = attribute.Id;
            result[1, 0] = attribute.Id;
            result[2, 0] = (int)WMEntity.WMEntityAttribute;
            result[3, 0] = 0;
            result[4, 0] = attribute.Flags;
            result[5, 0] = attribute.AttrName;
            result[6, 0] = (int)attribute.Type;
            result[7, 0] = string.Empty;
            result[8, 0] = attribute.InternalType;
            result[9, 0] = attribute.Size;
            result[10, 0] = attribute.Column;
            result[11, 0] = attribute.Format ?? string.Empty;
            result[12, 0] = 0;
            result[13, 0] = attribute.Limit;
            result[14, 0] = attribute.Limit;
            result[15, 0] = attribute.DisplayName ?? attribute.AttrName;
            return result;
        }

        private static object[,] ChoiceList(ChoiceListDef list)
        {
            var result = new object[9, 1];
            result[0, 0] = list.Id;
            result[1, 0] = list.Id;
            result[2, 0] = 6;
            result[3, 0] = 0;
            result[4, 0] = list.Name;
            result[5, 0] = (int)list.Type;
            result[6, 0] = list.Items.Count == 0 ? 0 : list.Items.Max(i => (i == null ? string.Empty : i.ToString()).Length);
            result[7, 0] = string.Empty;
            result[8, 0] = list.Items.ToArray();
            return result;
        }
    }
}
