/*
 * Turns a culture name into its locale identifier (LCID). Null or empty input is rejected with an
 * ArgumentException before any CultureInfo is built.
 */
using System;
using System.Globalization;

namespace Prinemex.WebService.I18N.Impl
{
    public class InternationalizationProvider : IInternationalizationProvider
    {
        public int ConvertCultureNameToLCID(string cultureName)
        {
            if (string.IsNullOrEmpty(cultureName))
            {
                throw new ArgumentException("Invalid language code found: The language code was null or empty.");
            }


            // A name that .NET does not know makes this constructor throw a
            // CultureNotFoundException.
            CultureInfo cultureInfo = new CultureInfo(cultureName);
            return cultureInfo.LCID;
        }
    }
}
