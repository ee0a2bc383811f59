/*
 * Checks whether a value is valid for an enum type. Any combination of declared constant bits
 * counts, as with flags enums, not only the declared constants themselves. IsDefined does the
 * checking, while Equal, Or and And do bitwise arithmetic on boxed enums, widening to ulong for
 * ulong-based enums and to long otherwise.
 */
namespace Prinemex.WebService.Common.Impl
{
    using System;
    using System.Linq;

    /// <summary>
    /// Beinhalt Funktionen für enum Klassen.
    /// </summary>
    public class EnumTools
    {
        /// <summary>
        /// Gibt an, ob der angegebene Wert einer Konstante in einer angegebenen Enumeration vorhanden ist.
        /// </summary>
        /// <param name="enumType">Enumerationstyp.</param>
        /// <param name="value">Wert.</param>
        /// <returns>true if a constant in enumType has a value equal to value; otherwise, false.</returns>
        public static bool IsDefined(Type enumType, object value)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!enumType.IsEnum)
            {
                return false;
            }

            if (Enum.IsDefined(enumType, value))
            {
                return true;
            }

            // ORs all declared constants into a mask of known bits; an enum with no members makes
            // Aggregate throw.
            dynamic dynValue = Enum.GetValues(enumType).Cast<object>().Aggregate((e1, e2) => Or((dynamic)e1, (dynamic)e2));

            // Keeps only the value's bits that some constant covers; a string that is not a
            // declared name makes ToObject throw.
            dynValue = And(dynValue, (dynamic)Enum.ToObject(enumType, value));

            // Constants 1, 2 and 4 give mask 7, so 5 passes while 8 fails because 8 & 7 is 0.
            return Equal((dynamic)dynValue, (dynamic)Enum.ToObject(enumType, value));
        }

        private static bool Equal(Enum a, Enum b)
        {
            // Values of ulong enums above long.MaxValue would overflow Convert.ToInt64, hence the
            // unsigned branch.
            if (Enum.GetUnderlyingType(a.GetType()) != typeof(ulong))
            {
                return Convert.ToInt64(a) == Convert.ToInt64(b);
            }

            return Convert.ToUInt64(a) == Convert.ToUInt64(b);
        }

        private static Enum Or(Enum a, Enum b)
        {
            if (Enum.GetUnderlyingType(a.GetType()) != typeof(ulong))
            {
                return (Enum)Enum.ToObject(a.GetType(), Convert.ToInt64(a) | Convert.ToInt64(b));
            }

            return (Enum)Enum.ToObject(a.GetType(), Convert.ToUInt64(a) | Convert.ToUInt64(b));
        }

        private static Enum And(Enum a, Enum b)
        {
            if (Enum.GetUnderlyingType(a.GetType()) != typeof(ulong))
            {
                return (Enum)Enum.ToObject(a.GetType(), Convert.ToInt64(a) & Convert.ToInt64(b));
            }

            return (Enum)Enum.ToObject(a.GetType(), Convert.ToUInt64(a) & Convert.ToUInt64(b));
        }
    }
}
