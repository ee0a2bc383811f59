/*
 * Builds the lists of column names requested when reading attribute values, with one list shape
 * for documents and another for node leaves. Each method creates and returns a new collection on
 * every call, so a caller may add or remove entries without affecting other callers. The GetValues
 * variants start from three columns and append two more when the flags include
 * IncludeAdditionalAttributes2.
 */
using System.Collections.ObjectModel;

namespace Prinemex.WebService.Attributes.Impl
{
    public class AttributesHelper
    {
        public static Collection<string> GetDefaultColumns()
        {
            return new Collection<string>()
            {
                "dwDocID",
                "dwCatalogID",
                "szLongName",
                "dwObjectTypeID"
            };
        }

        public static Collection<string> GetDefaultCustomDataColumns()
        {
            return new Collection<string>()
            {
                "szKey",
                "dwCatalogID"
            };
        }

        public static Collection<string> GetDefaultNodeLeafColumns()
        {
            return new Collection<string>()
            {
                "dwNodeLeafID",
                "dwCatalogID",
                "szLongName",
                "dwObjectTypeID"
            };
        }

        public static Collection<string> GetColumns(WSAttributeFlags flags)
        {
            return new Collection<string>()
            {
                "dwDocID",
                "szPath",
                "szLongName"
            };
        }

        public static Collection<string> GetColumns4NodeLeafGetValues(WSAttributeFlags flags)
        {
            // Names wrapped in ## are kept as given; with IncludeAdditionalAttributes2 set the
            // list grows from three to five entries: dwNodeLeafID, ##ObjectPath##, szLongName,
            // ##ObjectTypeName##, dwObjectTypeID.
            Collection<string> columns = new Collection<string>()
            {
                "dwNodeLeafID",
                "##ObjectPath##",
                "szLongName"
            };

            if (flags.HasFlag(WSAttributeFlags.IncludeAdditionalAttributes2))
            {
                columns.Add("##ObjectTypeName##");
                columns.Add("dwObjectTypeID");
            }

            return columns;
        }

        public static Collection<string> GetColumns4GetValues(WSAttributeFlags flags)
        {
            Collection<string> columns = new Collection<string>()
            {
                "dwDocID",
                "##ObjectPath##",
                "szLongName"
            };

            // HasFlag tests only this flag's bits, so other bits set in flags leave the three base
            // columns unchanged.
            if (flags.HasFlag(WSAttributeFlags.IncludeAdditionalAttributes2))
            {
                columns.Add("##ObjectTypeName##");
                columns.Add("dwObjectTypeID");
            }

            return columns;
        }
    }
}
