/*
 * Holds one named attribute value exchanged through the data contract, where setting Type also
 * rewrites Value to fit that type. For the Date and Time types, DateTime values are normalized
 * through DateTimeUtils, one element at a time when Value is an array; all other values pass
 * through unchanged.
 */
using System;
using System.Runtime.Serialization;
using Unity;
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Attributes.Impl
{
    [DataContract]
    public class WSAttribute : IWSAttribute
    {
        private WSValueType valueType;

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public object Value { get; set; }
        [DataMember]
        public WSValueType Type
        {
            get
            {
                return valueType;
            }
            set
            {
                // The field is stored before normalizing, and only the Value present at this
                // moment is adjusted; a Value assigned later is kept as given.
                valueType = value;
                AdjustCurrentValueByType(valueType);
            }
        }

        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public bool IsSystem { get; set; }
        [DataMember]
        public bool IsSortable { get; set; }

        [InjectionConstructor]
        public WSAttribute()
        {
        }

        public WSAttribute(string name, object value) : this(name, name, value, WSValueType.Unknown, false)
        {
        }

        public WSAttribute(object value, WSValueType type) : this("", "", value, type, false)
        {
        }

        public WSAttribute(string name, object value, WSValueType type) : this(name, name, value, type, false)
        {
        }

        /// <summary>
        /// Value is assigned before Type so that the Type setter normalizes the supplied value;
        /// IsSortable is set to true here, whereas the parameterless constructor leaves it false.
        /// </summary>
        public WSAttribute(string name, string displayname, object value, WSValueType type, bool isSystem)
        {
            this.Value = value;
            this.Type = type;
            this.Name = name;
            this.DisplayName = displayname;
            this.IsSystem = isSystem;
            this.IsSortable = true;
        }

        protected void AdjustCurrentValueByType(WSValueType valueType)
        {
            Array array = this.Value as Array;
            if (array != null)
            {
                // Elements are replaced in place, so the array object that Value refers to is
                // itself modified.
                for (int i = array.Length, index = 0; index < i; ++index)
                    array.SetValue(this.TryNormalizeValue(valueType, array.GetValue(index)), index);
                this.Value = array;
            }
            else
                this.Value = this.TryNormalizeValue(valueType, this.Value);
        }

        private object TryNormalizeValue(WSValueType valueType, object value)
        {
            if (valueType == WSValueType.Date && value is DateTime)
                return DateTimeUtils.NormalizeDatePart((DateTime)value);
            if (valueType == WSValueType.Time && value is DateTime)
                return DateTimeUtils.NormalizeTimePart((DateTime)value);
            return value;
        }
    }
}
