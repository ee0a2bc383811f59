using System;

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// Normalizes the values of date-only and time-only attributes.
    /// </summary>
    public static class DateTimeUtils
    {
        /// <summary>
        /// The day the COM date type counts from; time-only values (VT_DATE without a date) lie on this day.
        /// </summary>
        public static readonly DateTime ComBaseDate = new DateTime(1899, 12, 30);

        /// <summary>
        /// The date of the value at midnight (the time part is dropped, the kind is kept).
        /// </summary>
        public static DateTime NormalizeDatePart(DateTime value)
        {
            return DateTime.SpecifyKind(value.Date, value.Kind);
        }

        /// <summary>
        /// The time of day of the value on the COM base date (the date part is dropped, the kind is kept).
        /// </summary>
        public static DateTime NormalizeTimePart(DateTime value)
        {
            return DateTime.SpecifyKind(ComBaseDate.Add(value.TimeOfDay), value.Kind);
        }
    }
}
