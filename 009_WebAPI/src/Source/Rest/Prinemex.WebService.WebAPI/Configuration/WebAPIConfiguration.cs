/*
 * Exposes the Web API settings by reading application settings through ReadFromConfig. That method
 * converts the raw string to the property type and, when conversion throws, logs a warning and
 * falls back to a default. Most properties read their setting again on every access;
 * EnableCachingHeaders alone is read once, in the constructor. SwaggerEnabled asks SwaggerUtils
 * instead, and the two monitoring properties are fixed to false.
 */
using System;
using System.Configuration;
using System.Globalization;

using Prinemex.WebService.Configuration;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WebAPI.Common;
using Prinemex.WebService.WebAPI.SwaggerContent;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// <see cref="IWebAPIConfiguration"/>
    /// </summary>
    public class WebAPIConfiguration : IWebAPIConfiguration
    {
        /// <summary>
        /// <see cref="IWebAPIConfiguration"/>
        /// </summary>
        public WebAPIConfiguration(ILogging logger)
        {
            // Logger is assigned first because ReadFromConfig writes to it when a value is
            // invalid, and the next line already calls ReadFromConfig.
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            // Read only once, so a changed EnableCachingHeaders setting affects only new
            // instances. A missing or invalid value gives false.
            enableCachingHeaders = ReadFromConfig<bool>(nameof(EnableCachingHeaders));
        }

        /// <summary>
        /// <see cref="IWebServiceConfiguration"/>
        /// </summary>
        public String PrinemexServer
        {
            get
            {
                return ReadFromConfig<string>(nameof(PrinemexServer));
            }
        }

        /// <summary>
        /// <see cref="IWebServiceConfiguration"/>
        /// </summary>
        public String PrinemexDrive
        {
            get
            {
                return ReadFromConfig<string>(nameof(PrinemexDrive));
            }
        }

        /// <summary>
        /// <see cref="IWebServiceConfiguration"/>
        /// </summary>
        public string PlugInPath
        {
            get
            {
                // Read from the key "PLUGIN_PATH", not the property name, and passed through
                // Utils.MapPath.
                return Utils.MapPath(ReadFromConfig<string>("PLUGIN_PATH"));
            }
        }

        /// <summary>
        /// <see cref="IWebServiceConfiguration"/>
        /// </summary>
        public bool ClientSupports64BitID
        {
            get
            {
                return ReadFromConfig<bool>(nameof(ClientSupports64BitID));
            }
        }

        /// <summary>
        /// <see cref="IWebServiceConfiguration"/>
        /// </summary>
        public string DefaultUploadLocation
        {
            get
            {
                return ReadFromConfig<string>(nameof(DefaultUploadLocation));
            }
        }

        /// <summary>
        /// <see cref="IWebServiceConfiguration"/>
        /// </summary>
        public int SessionTimeoutMinutes
        {
            get
            {
                // A missing or non-numeric value such as "abc" gives 0 after a logged warning.
                return ReadFromConfig<int>(nameof(SessionTimeoutMinutes));
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration"/>
        /// </summary>
        public string UrlPrefix
        {
            get
            {
                // The key is "URL_PREFIX", unlike most properties here, whose key equals the
                // property name.
                return ReadFromConfig<string>("URL_PREFIX");
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration"/>
        /// </summary>
        public bool SwaggerEnabled
        {
            get
            {
                // Both checks must pass. If the key check is false, IsSwaggerEnabled is not
                // called.
                return SwaggerUtils.IsSwaggerKeyInstalled() && SwaggerUtils.IsSwaggerEnabled();
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration"/>
        /// </summary>
        public bool SwaggerReadOnly
        {
            get
            {
                return ReadFromConfig<bool>(nameof(SwaggerReadOnly));
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration"/>
        /// </summary>
        [Obsolete("This application setting was removed in Version 6.5.114.0.")]
        public bool AppDomainMonitoringEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration"/>
        /// </summary>
        [Obsolete("This application setting was removed in Version 6.5.114.0.")]
        public bool FirstChanceExceptionMonitoringEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration"/>
        /// </summary>
        public bool EnableCachingHeaders
        {
            get
            {
                return enableCachingHeaders;
            }
        }

        /// <summary>
        /// <see cref="IWebServiceConfiguration"/>
        /// </summary>
        public LogLevel LogLevel
        {
            get
            {
                // Parsed case-sensitively by member name or numeric string. A missing or unknown
                // value yields LogLevel.None.
                return ReadFromConfig<LogLevel>(nameof(LogLevel), LogLevel.None);
            }
        }

        /// <summary>
        /// <see cref="IWebServiceConfiguration"/>
        /// </summary>
        public bool TracingEnabled
        {
            get
            {
                // Depends on the numeric order of the LogLevel members: true for Trace and any
                // member with a higher value.
                return LogLevel >= LogLevel.Trace;
            }
        }

        /// <summary>
        /// The ILogging implementation
        /// </summary>
        protected readonly ILogging Logger;
        private readonly bool enableCachingHeaders;

        /// <summary>
        /// <para>Reads the current value of the configuration setting from the configuration file.</para>
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <typeparam name="ResultType"></typeparam>
        /// <returns></returns>
        protected ResultType ReadFromConfig<ResultType>(string key, ResultType defaultValue = default(ResultType))
        {
            // Enums go through Enum.Parse, nullable types are converted to their underlying type,
            // and everything else goes through Convert.ChangeType with the invariant culture, so
            // numbers parse the same on any server locale.
            Type resultType = typeof(ResultType);

            try
            {
                if (resultType.IsEnum)
                {
                    return (ResultType)Enum.Parse(typeof(ResultType), ConfigurationManager.AppSettings[key]);
                }

                if (Nullable.GetUnderlyingType(resultType) != null)
                {
                    Type underlyingNullableType = Nullable.GetUnderlyingType(resultType);
                    // For int? and similar types, a missing key throws here and the catch returns
                    // null. A value of "30" returns 30.
                    return (ResultType)Convert.ChangeType(ConfigurationManager.AppSettings[key], underlyingNullableType, CultureInfo.InvariantCulture);
                }

                // For a reference type such as string, a missing key converts to null without an
                // exception, so null is returned and no warning is logged. For a value type such
                // as int or bool, a missing key throws and the default is returned instead.
                return (ResultType)Convert.ChangeType(ConfigurationManager.AppSettings[key], resultType, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Every failure above ends here, including a missing key for an enum or value
                // type. The raw value is logged (it shows as empty when the key is missing) and
                // defaultValue is returned, which is default(ResultType) unless the caller passed
                // one.
                Logger.Write($"Found the invalid value '{ConfigurationManager.AppSettings[key]}' for the configuration key '{key}'.", LogLevel.LogWarning);
                return defaultValue;
            }
        }
    }
}
