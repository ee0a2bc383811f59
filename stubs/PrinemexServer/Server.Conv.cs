// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// value conversion and comparison of variable values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PRINEMEXLib.Server
{
    internal static class Conv
    {
        public const int TypeMismatch = unchecked((int)0x80020005);

        public static object Copy(object value)
        {
            var array = value as object[];
            return array == null ? value : array.Clone();
        }

        public static bool IsList(object value)
        {
            return value is IEnumerable && !(value is string) && !(value is byte[]);
        }

        /// <summary>Converts a value given by a caller into the boxed type the column keeps.</summary>
        public static object ToColumnType(object value, WMObjectVariableValueType type, string column)
        {
            bool vector = (type & WMObjectVariableValueType.WMVPropTypeArray) != 0;
            var scalarType = type & WMObjectVariableValueType.WMVPropTypeMask;
            if (vector)
            {
                if (value == null)
                {
                    return null;
                }

                var items = IsList(value) ? ((IEnumerable)value).Cast<object>() : new[] { value };
                var converted = items.Select(item => ToScalar(item, scalarType, column)).Where(item => item != null).ToArray();
                return converted.Length == 0 ? null : converted;
            }

            if (IsList(value))
            {
                var first = ((IEnumerable)value).Cast<object>().FirstOrDefault();
                return ToScalar(first, scalarType, column);
            }

            return ToScalar(value, scalarType, column);
        }

        public static object ToScalar(object value, WMObjectVariableValueType type, string column)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }

            if (value is string && ((string)value).Length == 0 && type != WMObjectVariableValueType.WMVPropTypeString)
            {
                return null;
            }

            try
            {
                switch (type)
                {
                    case WMObjectVariableValueType.WMVPropTypeString:
                        return value is DateTime ? ((DateTime)value).ToString("s", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
                    case WMObjectVariableValueType.WMVPropTypeInteger:
                        return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    case WMObjectVariableValueType.WMVPropTypeInt64:
                        return Convert.ToInt64(value, CultureInfo.InvariantCulture);
                    case WMObjectVariableValueType.WMVPropTypeFloat:
                        return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    case WMObjectVariableValueType.WMVPropTypeDecimal:
                    case WMObjectVariableValueType.WMVPropTypeCurrency:
                        return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    case WMObjectVariableValueType.WMVPropTypeBoolean:
                        return ToBoolean(value);
                    case WMObjectVariableValueType.WMVPropTypeDate:
                        return ToDateTime(value).Date;
                    case WMObjectVariableValueType.WMVPropTypeDateTime:
                    case WMObjectVariableValueType.WMVPropTypeTime:
                        return ToDateTime(value);
                    default:
                        return value;
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                throw Errors.Com(TypeMismatch, string.Format(CultureInfo.InvariantCulture, "SetValues: the value '{0}' does not fit the type of the variable '{1}'.", value, column));
            }
        }

        private static bool ToBoolean(object value)
        {
            var text = value as string;
            if (text != null)
            {
                text = text.Trim();
                if (text == "1" || text.Equals("yes", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                if (text == "0" || text.Equals("no", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        public static DateTime ToDateTime(object value)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }

            if (value is DateTimeOffset)
            {
                return ((DateTimeOffset)value).LocalDateTime;
            }

            var text = value as string;
            if (text != null)
            {
                DateTime parsed;
                if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out parsed)
                    || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsed))
                {
                    return parsed;
                }

                throw new FormatException("Not a date: " + text);
            }

            if (value is double || value is decimal || value is float)
            {
                return DateTime.FromOADate(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }

            return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is double || value is float
                || value is decimal || value is uint || value is ulong || value is ushort || value is sbyte;
        }

        /// <summary>Compares two values; null when they cannot be compared.</summary>
        public static int? Compare(object left, object right, bool caseSensitive)
        {
            if (left == null || right == null)
            {
                if (left == null && right == null)
                {
                    return 0;
                }

                return left == null ? -1 : 1;
            }

            if (left is Enum)
            {
                left = Convert.ToInt64(left, CultureInfo.InvariantCulture);
            }

            if (right is Enum)
            {
                right = Convert.ToInt64(right, CultureInfo.InvariantCulture);
            }

            try
            {
                if (left is DateTime || right is DateTime)
                {
                    if (left is DateTime && right is DateTime)
                    {
                        return ((DateTime)left).CompareTo((DateTime)right);
                    }

                    object other = left is DateTime ? right : left;
                    decimal leftValue = left is DateTime ? (decimal)((DateTime)left).ToOADate() : Convert.ToDecimal(left, CultureInfo.InvariantCulture);
                    decimal rightValue = right is DateTime ? (decimal)((DateTime)right).ToOADate() : Convert.ToDecimal(right, CultureInfo.InvariantCulture);
                    if (other is string)
                    {
                        DateTime otherDate = ToDateTime(other);
                        return left is DateTime ? ((DateTime)left).CompareTo(otherDate) : otherDate.CompareTo((DateTime)right);
                    }

                    return leftValue.CompareTo(rightValue);
                }

                if (left is bool || right is bool)
                {
                    return ToBoolean(left).CompareTo(ToBoolean(right));
                }

                if (IsNumber(left) || IsNumber(right))
                {
                    decimal leftNumber;
                    decimal rightNumber;
                    if (TryDecimal(left, out leftNumber) && TryDecimal(right, out rightNumber))
                    {
                        return leftNumber.CompareTo(rightNumber);
                    }
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return null;
            }

            string leftText = Convert.ToString(left, CultureInfo.InvariantCulture);
            string rightText = Convert.ToString(right, CultureInfo.InvariantCulture);
            return caseSensitive ? string.CompareOrdinal(leftText, rightText) : string.Compare(leftText, rightText, StringComparison.OrdinalIgnoreCase);
        }

        private static bool TryDecimal(object value, out decimal result)
        {
            try
            {
                if (value is double && (double.IsNaN((double)value) || double.IsInfinity((double)value)))
                {
                    result = 0;
                    return false;
                }

                result = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                result = 0;
                return false;
            }
        }

        /// <summary>Matches a LIKE pattern (SQL wildcards % and _, and * and ?) against a value.</summary>
        public static bool Like(object value, object pattern, bool caseSensitive)
        {
            if (value == null || pattern == null)
            {
                return false;
            }

            string text = value is DateTime ? ((DateTime)value).ToString("s", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            var regex = new StringBuilder("^");
            foreach (char c in Convert.ToString(pattern, CultureInfo.InvariantCulture))
            {
                switch (c)
                {
                    case '%':
                    case '*':
                        regex.Append(".*");
                        break;
                    case '_':
                    case '?':
                        regex.Append('.');
                        break;
                    default:
                        regex.Append(Regex.Escape(c.ToString()));
                        break;
                }
            }

            regex.Append('$');
            var options = RegexOptions.Singleline | RegexOptions.CultureInvariant;
            if (!caseSensitive)
            {
                options |= RegexOptions.IgnoreCase;
            }

            return Regex.IsMatch(text, regex.ToString(), options);
        }

        /// <summary>The text of a content stream when it looks like text (UTF-8 or UTF-16 with BOM), else empty.</summary>
        public static string ExtractText(byte[] content)
        {
            if (content == null || content.Length == 0)
            {
                return string.Empty;
            }

            string text;
            if (content.Length >= 2 && ((content[0] == 0xFF && content[1] == 0xFE) || (content[0] == 0xFE && content[1] == 0xFF)))
            {
                text = (content[0] == 0xFF ? Encoding.Unicode : Encoding.BigEndianUnicode).GetString(content, 2, content.Length - 2);
            }
            else
            {
                text = new UTF8Encoding(false, false).GetString(content);
                if (text.Length > 0 && text[0] == '\uFEFF')
                {
                    text = text.Substring(1);
                }
            }

            int control = text.Count(c => char.IsControl(c) && c != '\r' && c != '\n' && c != '\t');
            return control > text.Length / 10 ? string.Empty : text;
        }

        public static WMObjectVariableValueType ParseType(string name)
        {
            switch ((name ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "string":
                case "text":
                    return WMObjectVariableValueType.WMVPropTypeString;
                case "integer":
                case "int":
                    return WMObjectVariableValueType.WMVPropTypeInteger;
                case "int64":
                case "long":
                    return WMObjectVariableValueType.WMVPropTypeInt64;
                case "float":
                case "double":
                    return WMObjectVariableValueType.WMVPropTypeFloat;
                case "decimal":
                    return WMObjectVariableValueType.WMVPropTypeDecimal;
                case "currency":
                    return WMObjectVariableValueType.WMVPropTypeCurrency;
                case "boolean":
                case "bool":
                    return WMObjectVariableValueType.WMVPropTypeBoolean;
                case "date":
                    return WMObjectVariableValueType.WMVPropTypeDate;
                case "datetime":
                    return WMObjectVariableValueType.WMVPropTypeDateTime;
                case "time":
                    return WMObjectVariableValueType.WMVPropTypeTime;
                default:
                    throw new FormatException("Unknown attribute type in the data file: " + name);
            }
        }

        public static string Join(IEnumerable<object> values)
        {
            return string.Join(" ", values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
        }
    }
}
