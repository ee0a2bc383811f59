/*
 * Declares the data-contract value types of an attribute, numbered 0 to 12, with Undefined as 0,
 * so a default-initialized value reads as Undefined.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Attributes
{
    [DataContract]
    public enum WSValueType
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Int = 1,
        [EnumMember]
        Int64 = 2,
        [EnumMember]
        String = 3,
        [EnumMember]
        Double = 4,
        [EnumMember]
        Vector = 5,
        [EnumMember]
        Boolean = 6,
        [EnumMember]
        Float = 7,
        [EnumMember]
        DateTime = 8,
        [EnumMember]
        Date = 9,
        [EnumMember]
        Time = 10,
        [EnumMember]
        Decimal = 11,
        [EnumMember]
        Currency = 12,

        /// <summary>
        /// These aliases have no EnumMember, so they serialize under the names of their targets:
        /// TEXT goes out as String, and Array and List as Vector.
        /// </summary>
        NotSet = Undefined,
        Unknown = Undefined,
        Integer = Int,
        NUMERIC = Int,
        TEXT = String,
        wsvtDate = Date,
        Array = Vector,
        List = Vector
    }
}
