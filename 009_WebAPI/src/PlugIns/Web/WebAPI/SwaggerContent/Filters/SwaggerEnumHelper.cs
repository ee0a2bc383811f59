using System;
using System.Linq;

namespace Prinemex.WebService.WebAPI.SwaggerContent.Filters
{
    /// <summary>
    /// Helpers of the Swagger filters for enumeration types.
    /// </summary>
    internal static class SwaggerEnumHelper
    {
        /// <summary>
        /// The enumeration type behind <paramref name="type"/> (also behind a nullable enumeration); null for other types.
        /// </summary>
        internal static Type GetEnumType(Type type)
        {
            if (type == null)
            {
                return null;
            }

            Type underlyingType = Nullable.GetUnderlyingType(type) ?? type;
            return underlyingType.IsEnum ? underlyingType : null;
        }

        /// <summary>
        /// Whether <paramref name="type"/> is an enumeration (or nullable enumeration) decorated with <see cref="FlagsAttribute"/>.
        /// </summary>
        internal static bool IsFlaggedEnum(Type type)
        {
            Type enumType = GetEnumType(type);
            return enumType != null && enumType.IsDefined(typeof(FlagsAttribute), false);
        }

        /// <summary>
        /// Lists the names and values of an enumeration, e.g. "None = 0, Recursive = 1".
        /// </summary>
        internal static string DescribeValues(Type enumType)
        {
            return string.Join(", ", Enum.GetNames(enumType)
                .Select(name => string.Format("{0} = {1}", name, Convert.ToInt64(Enum.Parse(enumType, name)))));
        }

        /// <summary>
        /// Appends <paramref name="text"/> to a description, on a new line if the description is not empty.
        /// </summary>
        internal static string AppendDescription(string description, string text)
        {
            if (string.IsNullOrEmpty(description))
            {
                return text;
            }

            if (description.Contains(text))
            {
                return description;
            }

            return description + Environment.NewLine + text;
        }
    }
}
