/*
 * Serializable description of an index field: its column, global and type-specific names, value
 * type, flags and default value. Setting the value type normalizes the current default value for
 * that type. Order therefore matters, because a default set after the type is stored exactly as
 * given.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    using Attributes;

    [DataContract()]
    public class Index : IIndex
    {
        [DataMember()]
        public string Column { get; set; }

        [DataMember()]
        public string GlobalName { get; set; }

        [DataMember()]
        public string ObjectTypeSpecificName { get; set; }

        [DataMember()]
        public string DisplayName
        {
            // Falls back from the type-specific name to the global name and then to the column.
            // For example, an empty type-specific name, global "Invoice" and column "C1" give
            // "Invoice", and all empty gives an empty string.
            get
            {
                if (!string.IsNullOrEmpty(this.ObjectTypeSpecificName))
                {
                    return this.ObjectTypeSpecificName;
                }
                if (!string.IsNullOrEmpty(this.GlobalName))
                {
                    return this.GlobalName;
                }
                if (!string.IsNullOrEmpty(this.Column))
                {
                    return this.Column;
                }
                return string.Empty;
            }
            // The empty setter lets the property be a data member while discarding any written
            // value, so the name always comes from the getter.
            private set { }
        }

        private WSValueType valueType;

        [DataMember()]
        public WSValueType Type
        {
            get
            {
                return this.valueType;
            }
            set
            {
                this.valueType = value;

                this.AdjustDefaultValueByType(this.valueType);
            }
        }

        [DataMember()]
        public bool IsReadOnly { get; set; }

        [DataMember()]
        public bool IsRequired { get; set; }

        [DataMember()]
        public object DefaultValue { get; set; }

        protected void AdjustDefaultValueByType(WSValueType valueType)
        {
            // Arrays are normalized element by element in place. Any other value, including null,
            // goes through the same check once.
            if (this.DefaultValue is System.Array)
            {
                System.Array defaultValues = this.DefaultValue as System.Array;
                int arrayLength = defaultValues.Length;
                for (int i = 0; i < arrayLength; i++)
                {
                    defaultValues.SetValue(this.TryNormalizeValue(valueType, defaultValues.GetValue(i)), i);
                }

                this.DefaultValue = defaultValues;
            }
            else
            {
                this.DefaultValue = this.TryNormalizeValue(valueType, this.DefaultValue);
            }
        }

        private object TryNormalizeValue(WSValueType valueType, object value)
        {
            switch (valueType)
            {
                // Only the date type changes anything, and only for a DateTime value, which goes
                // through NormalizeDatePart. Every other case returns the value unchanged.
                case WSValueType.wsvtDate:
                    if (value is System.DateTime)
                    {
                        System.DateTime dateValue = (System.DateTime)value;
                        return Common.Impl.DateTimeUtils.NormalizeDatePart(dateValue);
                    }
                    break;
                default:
                    break;
            }

            return value;
        }
    }
}
