using System.IO;
using PRINEMEXLib;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Extensions;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Context.Impl
{
    /// <summary>
    /// Process-wide settings held in static members; every request and controller reads the same
    /// values.
    /// </summary>
    public class ServiceContext
    {
        internal static IWMSession6 ServiceSession = null;
        public static string WebserviceVersion = string.Empty;
        public static bool TracingEnabled = false;
        public static bool EvaluateClientLanguage = false;
        public static LogLevel LogLevel = LogLevel.INFO;
        public static string PrinemexServer = "localhost";
        public static string WorkflowServer = "localhost";
        public static string PrinemexDrive = string.Empty;
        public static bool ClientSupports64BitID = true;
        public static string DefaultDomain = null;

        private static int _sessionTimeoutMinutes = 15;
        private static string _WebViewExporterFilePath = null;
        private static string _defaultUploadLocation = @"\\";

        public static int CacheUsersMinutes = 1;
        public static int CacheUserGroupsMinutes = 1;
        public static int CacheHtmlPreviewsMinutes = 1;
        /// <summary>
        /// Read by each SearchController when it is constructed and used as a sliding expiration in
        /// minutes.
        /// </summary>
        public static int CacheAsyncSearchResultsMinutes = 3;

        public static string WebViewExporterFilePath
        {
            get => _WebViewExporterFilePath;
            // The path is kept only if the file exists when assigned; otherwise it becomes null.
            // Assigning the current value again skips the check.
            set
            {
                if (value != _WebViewExporterFilePath)
                {
                    if (File.Exists(value))
                    {
                         _WebViewExporterFilePath = value;
                    }
                    else
                    {
                         _WebViewExporterFilePath = null;
                    }
                }
            }
        }

        /// <summary>
        /// Provides access to the total session lifetime in minutes.
        /// </summary>
        public static int SessionTimeoutMinutes
        {
            get => _sessionTimeoutMinutes;
            set
            {
                // Zero or negative values fall back to the 15-minute default.
                if (value <= 0)
                {
                    _sessionTimeoutMinutes = 15;
                }
                else
                {
                    _sessionTimeoutMinutes = value;
                }
            }
        }

        /// <summary>
        /// Provides access to the current service authentication mode.
        /// </summary>
        public static EAuthenticationModes AuthenticationModes
        {
            get; set;
        }

        /// <summary>
        /// Provides access to the default upload location for drag and drop documents.
        /// </summary>
        public static string DefaultUploadLocation
        {
            get
            {
                // While the location is the root default, every read logs a warning, provided a
                // logger is set.
                if (_defaultUploadLocation.Equals(@"\\") && GlobalLog.Logger != null)
                {
                    GlobalLog.Logger.Write("The default upload location is set to prinemex root folder!", LogLevel.WARN);
                }

                return _defaultUploadLocation;
            }
            set
            {
                // Null or empty restores the root default.
                if (string.IsNullOrEmpty(value))
                {
                    _defaultUploadLocation = @"\\";
                }
                else
                {
                    _defaultUploadLocation = value;
                }
            }
        }

        /// <summary>
        /// Provides access to the local disk path to store newly generated html previews.
        /// </summary>
        public static string HtmlPreviewsCachePath
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the service root path.
        /// </summary>
        /// <value>
        /// The service root path.
        /// </value>
        public static string ServiceRootPath
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the extensions root path.
        /// </summary>
        /// <value>
        /// The extensions root path.
        /// </value>
        public static string ExtensionsRootPath
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the HTML preview templates path.
        /// </summary>
        /// <value>
        /// The HTML preview templates path.
        /// </value>
        public static string HtmlPreviewTemplatesPath
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        /// <value>
        /// The host.
        /// </value>
        public static string Host
        {
            get; set;
        }

        static IServiceExtensionLoader extensionLoader;

        /// <summary>
        /// Gets or sets the service extension loader.
        /// </summary>
        /// <value>
        /// The service extension loader.
        /// </value>
        public static IServiceExtensionLoader ServiceExtensionLoader
        {
            get
            {
                return extensionLoader;
            }

            set
            {
                // Can be set once; any later assignment throws, even with the same loader.
                // Assigning null while unset leaves it open for a later assignment.
                if (extensionLoader == null)
                {
                    extensionLoader = value;
                }
                else
                {
                    throw new System.InvalidOperationException("The extension loader was already initialized.");
                }
            }
        }

		/// <summary>
		/// Gets or sets the flag indicating to use the old html previews instead of the new ones.
		/// </summary>
		public static bool UseOldPreview { get; set; }

		/// <summary>
		/// Gets or sets the preview generation timeout.
		/// </summary>
		/// <value>
		/// The preview generation timeout in seconds.
		/// </value>
		public static int PreviewGenerationTimeout { get; set; }

		/// <summary>
		/// Gets or sets the flag indicating to prefer the prinemex DMS exporter for PDF generation.
		/// </summary>
		public static bool PreferNativePdfExport { get; set; }

		/// <summary>
		/// Gets or sets the web service access layer.
		/// </summary>
		/// <value>
		/// The web service access layer.
		/// </value>
		public static string WebServiceAccessLayer { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether an attribute name or the column name should be set as name for resource elements.
        /// </summary>
        public static bool AttributeNameEqualsColumn { get; set; }

        /// <summary>
        ///  Gets or sets the preview export html directly flag.
        /// </summary>
        public static bool PreviewExportHtmlDirectly { get; set; }
    }
}
