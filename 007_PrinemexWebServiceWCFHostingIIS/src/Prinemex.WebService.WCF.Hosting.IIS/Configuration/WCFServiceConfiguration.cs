using System;
using System.Globalization;
using System.Configuration;
using System.Web.Hosting;
using Prinemex.WebService.WCF.Service.Configuration;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WCF.Hosting.IIS.Configuration
{
    /// <summary>
    /// Config-Accessor for the Configuration
    /// </summary>
    public class WCFServiceConfiguration : IWCFServiceConfiguration
    {
        private ILogging _logger;

        /// <summary>
        /// Creates a new instance of WCFServiceConfiguration
        /// </summary>
        /// <param name="logger">Logging service.</param>
        public WCFServiceConfiguration(ILogging logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The logging service of this configuration.
        /// </summary>
        protected ILogging Logger
        {
            get { return _logger; }
        }

        /// <summary>
        /// The prinemex fileserver to which the webservice should connect to.
        /// </summary>
        public string PrinemexServer
        {
            // Every getter reads appSettings on each access, so nothing is cached. A missing or
            // invalid key gives the type default and logs an error.
            get { return this.ReadFromConfig<string>("PrinemexServer"); }
        }

        /// <summary>
        /// The drive on the fileserver to make accesable with GetDocumentContent*
        /// The drive will be mounted on the webserver
        /// </summary>
        public string PrinemexDrive
        {
            get { return this.ReadFromConfig<string>("PrinemexDrive"); }
        }

        /// <summary>
        /// Path to PlugIn-Assemblies on the webserver
        /// </summary>
        public string PlugInPath
        {
            // MapPath resolves the app-relative setting, such as a path starting with ~/, to a
            // physical path on the web server.
            get { return HostingEnvironment.MapPath(this.ReadFromConfig<string>("PLUGIN_PATH")); }
        }

        /// <summary>
        /// TRUE: client expects 64-Bit-IDs: Int64 (Int64.MaxValue)
        /// FALSE:client expects 32-Bit-IDs: Int32 (Int32.MaxValue)
        /// </summary>
        public bool ClientSupports64BitID
        {
            get { return this.ReadFromConfig<bool>("ClientSupports64BitID"); }
        }

        /// <summary>
        /// Default location for array upload
        /// </summary>
        public string DefaultUploadLocation
        {
            get { return this.ReadFromConfig<string>("DefaultUploadLocation"); }
        }

        /// <summary>
        /// Session-Timeout in Minutes
        /// </summary>
        public int SessionTimeoutMinutes
        {
            get { return this.ReadFromConfig<int>("SessionTimeoutMinutes"); }
        }

        /// <summary>
        /// Minimum LogLevel configured in the web.config
        /// </summary>
        public LogLevel LogLevel
        {
            get { return this.ReadFromConfig<LogLevel>("LogLevel"); }
        }

        /// <summary>
        /// Flag that tracing per call is enabled, e.g. LogLevel is set to Debug
        /// </summary>
        public bool TracingEnabled
        {
            // Depends on the numeric order of LogLevel: Debug and every level with a greater value
            // enable tracing. An unreadable LogLevel falls back to its zero value.
            get { return this.LogLevel >= Logging.LogLevel.Debug; }
        }

        protected ResultType ReadFromConfig<ResultType>(string key)
        {
            ResultType defaultResult;
            defaultResult = default(ResultType);
            try
            {
                // Enums go through Enum.Parse because Convert.ChangeType cannot turn a string into
                // an enum. The name match is case-sensitive.
                if (typeof(ResultType).IsEnum)
                {
                    defaultResult = (ResultType)Enum.Parse(typeof(ResultType), ConfigurationManager.AppSettings[key]);
                }
                else
                {
                    // Nullable targets convert to their underlying type, so int? parses like int.
                    // A missing key then fails the conversion and ends as null.
                    var targetType = Nullable.GetUnderlyingType(typeof(ResultType)) ?? typeof(ResultType);
                    // InvariantCulture makes numbers parse the same way on every server locale.
                    defaultResult = (ResultType)Convert.ChangeType(ConfigurationManager.AppSettings[key], targetType, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                _logger.Write(string.Format("Can't read '{0}' from Configuration: {1}", key, ex.Message), Logging.LogLevel.Error);
                // Any failure returns the default: 0 for int, false for bool, null for strings and
                // nullables, and the zero value for enums.
                defaultResult = default(ResultType);
            }
            return defaultResult;
        }
    }
}
