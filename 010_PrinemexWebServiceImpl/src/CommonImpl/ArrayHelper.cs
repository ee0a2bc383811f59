using System;

namespace Prinemex.WebService.Common.Impl
{

    /// <summary>
    /// Static helpers that read one element of a one- or two-dimensional Array and convert it with
    /// Converter.TryConvertValue. A null array yields the default value without any further check.
    /// </summary>
    public class ArrayHelper
    {
        #region wrapper for get values from array of variants

        /// <summary>
        /// try to get value from invariant-bulk-array-object
        /// if anything fails -> return default-value
        /// </summary>
        /// <param name="resultType">type of requested value</param>
        /// <param name="bulkArray">invariant-bulk-array-object</param>
        /// <param name="index">index of value</param>
        /// <param name="defaultValue">default-value in case of errors</param>
        /// <returns>value or default-value in case of errors</returns>
        public static dynamic TryGetArrayValue(Type resultType, ref Array bulkArray, int index, dynamic defaultValue)
        {
            if (bulkArray == null)
                return defaultValue;

            // GetValue runs before the conversion starts, so an index out of range throws here
            // instead of returning defaultValue.
            return Converter.TryConvertValue(resultType, bulkArray.GetValue(index), defaultValue);
        }

        /// <summary>
        /// try to get value from invariant-bulk-array-object
        /// if anything fails -> return default-value
        /// </summary>
        /// <param name="resultType">type of requested value</param>
        /// <param name="bulkArray">invariant-bulk-array-object</param>
        /// <param name="col">column of value</param>
        /// <param name="row">row of value</param>
        /// <param name="defaultValue">default-value in case of errors</param>
        /// <returns>value or default-value in case of errors</returns>
        public static dynamic TryGetArrayValue(Type resultType, ref Array bulkArray, int col, int row, dynamic defaultValue)
        {
            if (bulkArray == null)
                return defaultValue;

            // The first index is treated as the column and the second as the row, so the array's
            // first dimension holds columns.
            return Converter.TryConvertValue(resultType, bulkArray.GetValue(col, row), defaultValue);
        }

        /// <summary>
        /// try to get value from invariant-bulk-array-object
        /// if anything fails -> return default-value
        /// </summary>
        /// <typeparam name="ResultType">type of requested value</typeparam>
        /// <param name="bulkArray">invariant-bulk-array-object</param>
        /// <param name="index">index of value</param>
        /// <param name="defaultValue">default-value in case of errors</param>
        /// <returns>value or default-value in case of errors</returns>
        public static ResultType TryGetArrayValue<ResultType>(ref Array bulkArray, int index, ResultType defaultValue)
        {
            if (bulkArray == null)
                return defaultValue;

            // The same rule applies here: only the conversion falls back to defaultValue, while
            // reading the element can still throw.
            return Converter.TryConvertValue<ResultType>(bulkArray.GetValue(index), defaultValue);
        }

        /// <summary>
        /// try to get value from invariant-bulk-array-object
        /// if anything fails -> return default-value
        /// </summary>
        /// <typeparam name="ResultType">type of requested value</typeparam>
        /// <param name="bulkArray">invariant-bulk-array-object</param>
        /// <param name="col">column of value</param>
        /// <param name="row">row of value</param>
        /// <param name="defaultValue">default-value in case of errors</param>
        /// <returns>value or default-value in case of errors</returns>
        public static ResultType TryGetArrayValue<ResultType>(ref Array bulkArray, int col, int row, ResultType defaultValue)
        {
            if (bulkArray == null)
                return defaultValue;

            // The argument order is (col, row), matching the non-generic overload above.
            return Converter.TryConvertValue<ResultType>(bulkArray.GetValue(col, row), defaultValue);
        }

        #endregion wrapper for get values from array of variants
    }

}
