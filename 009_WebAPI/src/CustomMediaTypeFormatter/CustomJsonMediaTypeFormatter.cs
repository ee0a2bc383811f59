/*
 * Sets up the JSON formatter to read and write only UTF-8, with compact output and a fixed rule
 * for how DateTime values are converted.
 */
using Newtonsoft.Json;
using System.Net.Http.Formatting;
using System.Text;
using Prinemex.WebService.Impl.Encoding;
using Newtonsoft.Json.Converters;
using System.Globalization;

namespace Prinemex.WebService.WebAPI.CustomMediaTypeFormatter
{
    /// <summary>
    /// Implementation of <see cref="System.Net.Http.Formatting.JsonMediaTypeFormatter" />.
    /// </summary>
    /// <seealso cref="System.Net.Http.Formatting.JsonMediaTypeFormatter" />
    public class CustomJsonMediaTypeFormatter : JsonMediaTypeFormatter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomJsonMediaTypeFormatter"/> class.
        /// </summary>
        public CustomJsonMediaTypeFormatter()
        {
            // The decoder fallback makes invalid UTF-8 in a request body throw while it is read,
            // rather than turning into replacement characters.
            var encoding = Encoding.GetEncoding("utf-8", new CustomEncoderFallback(), new DecoderExceptionFallback());
            // Clearing first leaves this encoding as the only one the formatter offers.
            SupportedEncodings.Clear();
            SupportedEncodings.Add(encoding);
            SerializerSettings.Formatting = Formatting.None;
            SerializerSettings.DateTimeZoneHandling = DateTimeZoneHandling.Local;
            // With AdjustToUniversal the converter writes DateTime values converted to universal
            // time, and AssumeLocal makes parsed strings without an offset count as local time
            // first.
            var timeConverter = new IsoDateTimeConverter()
            {
                DateTimeStyles = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal
            };
            SerializerSettings.Converters.Add(timeConverter);
        }
    }
}
