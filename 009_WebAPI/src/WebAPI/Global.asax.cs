/*
 * Boots the Web API service and holds the static state that other code reads while it runs.
 * Application_Start runs in a fixed order. It first creates the Unity container with logging only,
 * so the configuration can be read with a startup logger at DEBUG level, and then lowers the log
 * level to the configured one. It then copies configuration values into ServiceContext, registers
 * services, and wires Web API routes, handlers, validation, mapping and Swagger. Last, it prepares
 * the HTML preview cache and its cleanup timer and parses extra appSettings with fallbacks.
 * Outside startup, a timer callback removes expired preview folders, and Application_BeginRequest
 * answers CORS OPTIONS preflight requests before Web API sees them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Web.Http;
using System.Web.Http.Dependencies;
using AutoMapper;
using FluentValidation;
using FluentValidation.WebApi;
using Unity;
using Prinemex.WebService.Caching;
using Prinemex.WebService.Configuration;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.DTO.Impl;
using Prinemex.WebService.Impl.DI;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Mapping;
using Prinemex.WebService.WebAPI.Caching;
using Prinemex.WebService.WebAPI.Common;
using Prinemex.WebService.WebAPI.Compression;
using Prinemex.WebService.WebAPI.Configuration;
using Prinemex.WebService.WebAPI.DI;
using Prinemex.WebService.WebAPI.ExceptionHandling;
using Prinemex.WebService.WebAPI.Logging;
using Prinemex.WebService.WebAPI.PlugIns;
using Prinemex.WebService.WebAPI.Response;
using Prinemex.WebService.WebAPI.SwaggerContent;
using Prinemex.WebService.Extensions;
using Prinemex.WebService.Common.Impl;
using System.Web;

namespace Prinemex.WebService.WebAPI
{
   /// <summary>
   /// Specifies the Global class.
   /// </summary>
   public class Global : HttpApplication
   {
      /// <summary>
      /// This is the timer period: cleanup runs every 5 minutes after the first run.
      /// </summary>
      const int HTML_PREVIEW_CACHE_CLEANUP_TIMER_MINUTES = 5;
      const int STARTUP_LOGGER_INDENT_SIZE = 4;
      /// <summary>
      /// Lazy creates the Timer on the first access to Value in Application_Start. Keeping it in a
      /// static field keeps the timer reachable for as long as the application runs.
      /// </summary>
      static Lazy<Timer> htmlPreviewCacheCleanUpTimer = new Lazy<Timer>(() => new Timer(CleanUpHtmlPreviewsCacheCallback));
      /// <summary>
      /// This is empty until Application_Start assigns the configured prefix. A non-blank prefix
      /// gets a trailing slash.
      /// </summary>
      static string urlPrefix = string.Empty;
      /// <summary>
      /// This is shared by WriteStartupLog, IndentStartupLog and UnindentStartupLog, and it never
      /// drops below zero.
      /// </summary>
      static int startupLoggerIndentionLevel = 0;
      /// <summary>
      /// The PlugIn assembly resolver.
      /// </summary>
      static PlugInAssembliesResolver plugInAssembliesResolver;

      #region Properties

      /// <summary>
      /// Attribute for the prinemex server connection details.
      /// </summary>
      /// <value>
      /// The prinemex management.
      /// </value>
      internal static PrinemexServerDetails WMServerDetails { get; set; }

      /// <summary>
      /// Gets or sets the Web API configuration.
      /// </summary>
      /// <value>
      /// The Web API configuration.
      /// </value>
      public static IWebAPIConfiguration7 WebAPIConfiguration { get; set; }

      /// <summary>
      /// Gets or sets the plug in assembly resolver.
      /// </summary>
      /// <value>
      /// The plug in assembly resolver.
      /// </value>
      public static PlugInAssembliesResolver PlugInAssembliesResolver
      {
         // The resolver is created on the first read and then reused, so its cached plug-in list
         // survives between calls.
         get
         {
            if (plugInAssembliesResolver == null)
            {
               plugInAssembliesResolver = new PlugInAssembliesResolver();
            }

            return plugInAssembliesResolver;
         }
      }

      /// <summary>
      /// This holds either an empty string or the configured prefix ending in "/", for example
      /// "api/" for a configured "api".
      /// </summary>
      public static string UrlPrefix
      {
         get { return urlPrefix; }
      }

      #endregion //Properties

      #region Methods

      /// <summary>
      /// Determines whether [is swagger call] [the specified request].
      /// </summary>
      /// <param name="request">The request.</param>
      /// <returns>
      ///   <c>true</c> if [is swagger call] [the specified request]; otherwise, <c>false</c>.
      /// </returns>
      internal static bool IsSwaggerCall(HttpRequest request)
      {
         // A request without a URL or segments is treated as not being a Swagger call.
         if (request == null ||
             request.Url == null ||
             request.Url.Segments == null)
         {
            return false;
         }

         // This is an ordinal, case-sensitive substring test on each path segment. For
         // "/api/swagger/docs" the segment "swagger/" matches, but "Swagger/" would not.
         foreach (var segment in request.Url.Segments)
         {
            if (segment.Contains("swagger"))
            {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Determines whether [is swagger call] [the specified request].
      /// </summary>
      /// <param name="request">The request.</param>
      /// <returns>
      ///   <c>true</c> if [is swagger call] [the specified request]; otherwise, <c>false</c>.
      /// </returns>
      internal static bool IsSwaggerCall(HttpRequestMessage request)
      {
         // This has the same rule as the HttpRequest overload, applied to
         // HttpRequestMessage.RequestUri.
         if (request == null ||
             request.RequestUri == null ||
             request.RequestUri.Segments == null)
         {
            return false;
         }

         foreach (var segment in request.RequestUri.Segments)
         {
            if (segment.Contains("swagger"))
            {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// This is assigned in Application_Start before any handler is registered. The preview
      /// cleanup callback writes through it.
      /// </summary>
      internal static ILogging Logger { get; set; }

      /// <summary>
      /// This is resolved from the container only after CompositionRoot.RegisterServices has run,
      /// and before CachingConfig.Register.
      /// </summary>
      internal static IDataHashTagGenerator HashTagGenerator { get; set; }

      /// <summary>
      /// This holds the file version of the assembly that contains Global, or a fallback message if
      /// it cannot be read.
      /// </summary>
      internal static string ServiceVersion { get; set; }

      /// <summary>
      /// Gets or sets the unity container.
      /// </summary>
      /// <value>
      /// The container.
      /// </value>
      internal static IUnityContainer Container { get; set; }

      /// <summary>
      /// Gets or sets the mapping manager.
      /// </summary>
      /// <value>
      /// The mapping manager.
      /// </value>
      internal static IMappingManager MappingManager { get; set; }

      /// <summary>
      /// Gets or sets the logger that is currently in use.
      /// </summary>
      /// <value>
      /// The logger.
      /// </value>
      static ILogging StartupLogger { get; set; }

      #endregion //Methods

      #region Events Handling

      /// <summary>
      /// Handles the Start event of the Application control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.EventArgs" /> object that contains the event data.</param>
      protected void Application_Start(object sender, EventArgs e)
      {
         // the used WebServiceAccessLayer, to know it during startup
         // only WebAPI is used currently the other one are invalid
         ServiceContext.WebServiceAccessLayer = "WebAPI";

         // create the unity container to anable at least te logging
         // that is needeed to get the configuration
         Container = new UnityContainer();
         // enable the logging in that way, to be available as soon as possible
         Prinemex.WebService.Impl.DI.UnityConfig.RegisterLogging(Container);

         // get the service version
         var assy = typeof(Global).Assembly;
         // The version comes from the file at the assembly's Location, so it reflects the file
         // version resource rather than the assembly version.
         ServiceVersion = this.GetFileVersion(assy.Location);
         ServiceContext.WebserviceVersion = Global.ServiceVersion;

         // resolve the logger and use it during the startup process
         StartupLogger = Container.Resolve<ILogging>();
         // first set the log level to a high value
         // after the log level declared within the configuration has been read
         // the log level will be reset!
         StartupLogger.SetLogLevel(LogLevel.DEBUG);

         // get the configuration file settings
         WebAPIConfiguration = new WebAPIConfiguration7(StartupLogger);

         // The configuration is now read, so the DEBUG level used while reading it is replaced by
         // the configured level.
         StartupLogger.SetLogLevel(Global.WebAPIConfiguration.LogLevel);

         // set the prinemexServer
         ServiceContext.PrinemexServer = Global.WebAPIConfiguration.PrinemexServer;
         // set the workflowserver after the prinemexServer is known
         ServiceContext.WorkflowServer = Global.WebAPIConfiguration.WorkflowServer;

         // The container is resolved again for the logger that the rest of the service uses. It is
         // configured with the same level and published through both Global.Logger and
         // GlobalLog.Logger.
         var logger = Container.Resolve<ILogging>();
         logger.SetLogLevel(Global.WebAPIConfiguration.LogLevel);
         ServiceContext.LogLevel = Global.WebAPIConfiguration.LogLevel;
         Global.Logger = logger;
         GlobalLog.Logger = logger;
         Global.WriteStartupLog("*************************************************************", LogLevel.INFORMATION);
         Global.WriteStartupLog("Starting service...", LogLevel.INFORMATION);
         Global.WriteStartupLog("*************************************************************", LogLevel.INFORMATION);
         Global.WriteStartupLog(string.Format("Log level: {0}", Global.WebAPIConfiguration.LogLevel), LogLevel.INFORMATION);
         ServiceContext.DefaultDomain = Global.WebAPIConfiguration.DefaultDomain;
         Global.WriteStartupLog(string.Format("Default domain: {0}", ServiceContext.DefaultDomain ?? string.Empty), LogLevel.INFORMATION);
         Global.WriteStartupLog(string.Format("Prinemex Server: {0}", Global.WebAPIConfiguration.PrinemexServer), LogLevel.INFORMATION);

         // GetServiceConnection rethrows on failure, so Application_Start stops here if no
         // connection can be obtained. The user is logged only when a connection is returned.
         var serviceConnection = this.GetServiceConnection(logger); 
         if (serviceConnection != null)
         {
            Global.WriteStartupLog(
               string.Format("Service prinemex user: {0}", serviceConnection.UserDownLevelLogonName),
               LogLevel.INFORMATION);
         }

         ServiceContext.ServiceRootPath = Utils.MapPath("~/");
         ServiceContext.ExtensionsRootPath = Utils.MapPath("~/bin/Extensions");

         try
         {
            // If mapping the bin path throws, the exception is swallowed with an information
            // message, and WebViewExporterFilePath keeps whatever value it already had.
            ServiceContext.WebViewExporterFilePath = Utils.MapPath("~/bin/") + "Prinemex.WebViewExport.exe";
         }
         catch
         {
            Global.WriteStartupLog("Failed to locate prinemex application directory - new preview will not be used.", LogLevel.INFORMATION);
         }

         // Initializations of the Cache...
         Global.WriteStartupLog(string.Format("HTML-Previews Cache Expiration Time: {0} minute(s)", Global.WebAPIConfiguration.CacheHtmlPreviewsMinutes.ToString()), LogLevel.INFORMATION);
         ServiceContext.CacheHtmlPreviewsMinutes = Global.WebAPIConfiguration.CacheHtmlPreviewsMinutes;
         ServiceContext.AuthenticationModes = Global.WebAPIConfiguration.AuthenticationModes;
         Global.WriteStartupLog(string.Format("Authentication modes: {0}", ServiceContext.AuthenticationModes.ToString()), LogLevel.INFORMATION);

         Global.WriteStartupLog(string.Format("Prinemex Drive: {0}", Global.WebAPIConfiguration.PrinemexDrive), LogLevel.INFORMATION);
         ServiceContext.PrinemexDrive = Global.WebAPIConfiguration.PrinemexDrive;

         Global.WriteStartupLog(string.Format("Custom host: {0}", Global.WebAPIConfiguration.Host), LogLevel.INFORMATION);
         ServiceContext.Host = Global.WebAPIConfiguration.Host;

         Global.WriteStartupLog(string.Format("Client language evaluation enabled: {0}", Global.WebAPIConfiguration.EvaluateClientLanguage), LogLevel.INFORMATION);
         ServiceContext.EvaluateClientLanguage = Global.WebAPIConfiguration.EvaluateClientLanguage;

         Global.WriteStartupLog(string.Format("Tracing enabled: {0}", Global.WebAPIConfiguration.TracingEnabled), LogLevel.INFORMATION);
         ServiceContext.TracingEnabled = Global.WebAPIConfiguration.TracingEnabled;

         // Register the components within the unity container
         Global.WriteStartupLog("Register types for the dependency injection container...", LogLevel.DEBUG);
         // All services are registered here, and only after the configuration values above are in
         // ServiceContext. Every later Resolve call depends on this step.
         CompositionRoot.RegisterServices(Container);

         // resolve the mapping manager
         MappingManager = Container.Resolve<IMappingManager>();

         Global.WriteStartupLog(string.Format("Prinemex Server: {0}", Global.WebAPIConfiguration.PrinemexServer), LogLevel.INFORMATION);
         ServiceContext.PrinemexServer = Global.WebAPIConfiguration.PrinemexServer;

         Global.WriteStartupLog(string.Format("Prinemex Drive: {0}", Global.WebAPIConfiguration.PrinemexDrive), LogLevel.INFORMATION);
         ServiceContext.PrinemexDrive = Global.WebAPIConfiguration.PrinemexDrive;

         Global.WriteStartupLog("Enable the dependency injection resolver...", LogLevel.DEBUG);
         // From here on, Web API creates controllers and their dependencies through the Unity
         // container.
         GlobalConfiguration.Configuration.DependencyResolver = new UnityResolver(Container, Global.Logger);

         #region Register the routes

         urlPrefix = Global.WebAPIConfiguration.UrlPrefix;
         // Both null and blank values are left unchanged. Only a prefix that contains
         // non-whitespace characters gets a trailing slash.
         if (!((string.IsNullOrEmpty(urlPrefix)) || (string.IsNullOrWhiteSpace(urlPrefix))))
         {
            urlPrefix += "/";
         }

         Global.WriteStartupLog(string.Format("UrlPrefix '{0}'", urlPrefix), LogLevel.INFORMATION);
         // urlPrefix is assigned before WebApiConfig.Register runs.
         GlobalConfiguration.Configure(WebApiConfig.Register);

         #endregion //Register the routes.

         #region Register the exception handling

         GlobalConfiguration.Configure(ExceptionHandlingConfig.Register);

         #endregion //Register the exception handling.

         #region Registering extra logging features for Web API

         GlobalConfiguration.Configure(LoggingConfig.Register);

         #endregion //Registering extra logging features for Web API

         #region Registering extra caching features for Web API

         // resolve the hash tag generator
         Global.WriteStartupLog("Add the caching handler...", LogLevel.DEBUG);
         Global.HashTagGenerator = Container.Resolve<IDataHashTagGenerator>();
         GlobalConfiguration.Configure(CachingConfig.Register);
         // The response header handler is added to the global message handlers after the caching
         // configuration has been registered.
         GlobalConfiguration.Configuration.MessageHandlers.Add(new ResponseHeaderHandler());

         #endregion //Registering extra caching features for Web API

         #region Register the compression features for Web API

         Global.WriteStartupLog("Enable compression...", LogLevel.INFORMATION);
         GlobalConfiguration.Configure(CompressionConfig.Register);

         #endregion //Register the compression features for Web API

         Global.WriteStartupLog(string.Format("Support 64Bit-IDs: {0}", Global.WebAPIConfiguration.ClientSupports64BitID), LogLevel.INFORMATION);
         ServiceContext.ClientSupports64BitID = Global.WebAPIConfiguration.ClientSupports64BitID;

         string.Format("Default upload location: {0}",
            Global.WebAPIConfiguration.DefaultUploadLocation);
         ServiceContext.DefaultUploadLocation = Global.WebAPIConfiguration.DefaultUploadLocation;

         Global.WriteStartupLog(string.Format("Session timeout: {0} minute(s)",
            Global.WebAPIConfiguration.SessionTimeoutMinutes.ToString()), LogLevel.INFORMATION);
         ServiceContext.SessionTimeoutMinutes = Global.WebAPIConfiguration.SessionTimeoutMinutes;

         Global.WriteStartupLog(string.Format("Users Cache Expiration Time: {0} minute(s)",
            Global.WebAPIConfiguration.CacheUsersMinutes.ToString()), LogLevel.INFORMATION);
         ServiceContext.CacheUsersMinutes = Global.WebAPIConfiguration.CacheUsersMinutes;

         Global.WriteStartupLog(string.Format("User-Groups Cache Expiration Time: {0} minute(s)",
            Global.WebAPIConfiguration.CacheUserGroupsMinutes.ToString()), LogLevel.INFORMATION);
         ServiceContext.CacheUserGroupsMinutes = Global.WebAPIConfiguration.CacheUserGroupsMinutes;

         #region FluentValidation

         // FluentValidation gets its validators through the Unity container by way of
         // UnityValidatorFactory.
         FluentValidationModelValidatorProvider.Configure(GlobalConfiguration.Configuration, provider =>
         {
            provider.ValidatorFactory = new UnityValidatorFactory(Container);
         });

         #endregion //FluentValidation

         #region AutoMapper - Setup DTO-Mappings

         Global.WriteStartupLog("Setup AutoMapper DTO-Mappings...", LogLevel.DEBUG);
         // The mapping manager resolved after RegisterServices provides the configuration that
         // AutoMapper mappings are added to.
         AutoMapperConfig.ConfigureMappings(MappingManager.MapperConfig);

         #endregion

         bool attributeEqualsColumn = Global.WebAPIConfiguration.AttributeNameEqualsColumn;
         Global.WriteStartupLog(string.Format("Attribute name equals column: {0}", attributeEqualsColumn), LogLevel.INFORMATION);
         ServiceContext.AttributeNameEqualsColumn = attributeEqualsColumn;
         bool swaggerEnabled = Convert.ToBoolean(Global.WebAPIConfiguration.SwaggerEnabled);
         Global.WriteStartupLog(string.Format("Swagger enabled: {0}", swaggerEnabled), LogLevel.INFORMATION);

         // Swagger routes are registered only when the configuration enables them.
         if (swaggerEnabled)
         {
            Global.WriteStartupLog("Enable Swagger...", LogLevel.INFORMATION);
            SwaggerConfig.Register(GlobalConfiguration.Configuration);
         }

         ServiceContext.HtmlPreviewsCachePath = Global.WebAPIConfiguration.HtmlPreviewsCachePath;
         // The configured relative cache path is rooted at the application, for example
         // "HtmlPreviews" becomes the mapped "~/HtmlPreviews".
         // GetDeletableHtmlPreviewCacheDirectories builds the same path.
         string fullHtmlPreviewCachePath = Utils.MapPath("~/" + ServiceContext.HtmlPreviewsCachePath);

         // A failure to create the folder is logged and startup continues. The cleanup callback
         // then finds no folder and deletes nothing.
         if (!Directory.Exists(fullHtmlPreviewCachePath))
         {
            try
            {
               Global.WriteStartupLog(string.Format("Create HTML preview cache path: {0}", fullHtmlPreviewCachePath), LogLevel.INFORMATION);
               Directory.CreateDirectory(fullHtmlPreviewCachePath);
            }
            catch (Exception ex)
            {
               StartupLogger.WriteError(ex);
            }
         }

         Global.WriteStartupLog(string.Format("HTML preview cache path: {0}", fullHtmlPreviewCachePath), LogLevel.INFORMATION);

         ServiceContext.HtmlPreviewTemplatesPath = Global.WebAPIConfiguration.HtmlPreviewTemplatesPath;

         string.Format("HTML preview templates path: {0}", ServiceContext.HtmlPreviewTemplatesPath);

         // 20023 #35 Setup for physically removal of cached preview files
         htmlPreviewCacheCleanUpTimer.Value.Change(
            new TimeSpan(0, 0, 0, 0),
            new TimeSpan(0, HTML_PREVIEW_CACHE_CLEANUP_TIMER_MINUTES, 0));

         // 20138 New Preview
         const string USEOLDPREVIEW_KEY = "UseOldPreview";
         // UseOldPreview is only assigned when the key exists. A value that cannot be converted to
         // bool is logged and sets it to false.
         if (ConfigurationManager.AppSettings[USEOLDPREVIEW_KEY] != null)
         {
            try
            {
               ServiceContext.UseOldPreview = (bool)Convert.ChangeType(
                  ConfigurationManager.AppSettings[USEOLDPREVIEW_KEY],
                  typeof(bool),
                  CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
               StartupLogger.WriteError(ex);
               ServiceContext.UseOldPreview = false;
            }
         }

         // 20170 Viewing temporarily locked documents delivers outdated version of the file
         const string KEY = "PreviewGenerationTimeout";
         try
         {
            // A missing key or a non-integer value throws, and so does a value of 1000 or less.
            // Each of these cases falls back to 30000 with a warning, for example "500" gives
            // 30000 while "45000" is kept.
            ServiceContext.PreviewGenerationTimeout = (int)Convert.ChangeType(
               ConfigurationManager.AppSettings[KEY],
               typeof(int),
               CultureInfo.InvariantCulture);

            if (ServiceContext.PreviewGenerationTimeout <= 1000)
            {
               throw new Exception(string.Format("Setting '{0}' to low: {1}", KEY, ServiceContext.PreviewGenerationTimeout));
            }
         }
         catch (Exception ex)
         {
            StartupLogger.Write(
               "Error during reading the preview generation timeout setting",
               LogLevel.WARNING);
            StartupLogger.WriteError(ex);
            ServiceContext.PreviewGenerationTimeout = 30000;
         }

         Global.WriteStartupLog("Preview generation timeout set to:" + ServiceContext.PreviewGenerationTimeout, LogLevel.INFORMATION);

         const string PREFERNATIVEPDFEXPORT_KEY = "PreferNativePdfExport";
         try
         {
            // A missing or invalid value makes ChangeType throw, so the setting falls back to
            // false with a warning.
            ServiceContext.PreferNativePdfExport = (bool)Convert.ChangeType(
               ConfigurationManager.AppSettings[PREFERNATIVEPDFEXPORT_KEY],
               typeof(bool),
               CultureInfo.InvariantCulture);
         }
         catch (Exception ex)
         {
            StartupLogger.Write(
               "Error during reading the prefer native PDF export setting",
               LogLevel.WARNING);
            StartupLogger.WriteError(ex);
            ServiceContext.PreferNativePdfExport = false;
         }

         Global.WriteStartupLog("Prefer native PDF export set to: " +
                   ServiceContext.PreferNativePdfExport, LogLevel.INFORMATION);

         const string PREVIEWEXPORTHTMLDIRECTLY_KEY = "PreviewExportHtmlDirectly";
         try
         {
            // This is parsed the same way as PreferNativePdfExport, and a missing or invalid value
            // gives false.
            ServiceContext.PreviewExportHtmlDirectly = (bool)Convert.ChangeType(
               ConfigurationManager.AppSettings[PREVIEWEXPORTHTMLDIRECTLY_KEY],
               typeof(bool),
               CultureInfo.InvariantCulture);
         }
         catch (Exception ex)
         {
            StartupLogger.Write(
               "Error during reading the export HTML directly setting",
               LogLevel.WARNING);
            StartupLogger.WriteError(ex);
            ServiceContext.PreviewExportHtmlDirectly = false;
         }

         Global.WriteStartupLog("Export HTML directly set to: " +
                   ServiceContext.PreviewExportHtmlDirectly, LogLevel.INFORMATION);

         Global.WriteStartupLog("Initialize the extensions loader...", LogLevel.DEBUG);
         // The extension loader is resolved last, after every registration and ServiceContext
         // value above is in place.
         ServiceContext.ServiceExtensionLoader = Container.Resolve<IServiceExtensionLoader>();

         Global.WriteStartupLog("*************************************************************", LogLevel.INFORMATION);
         Global.WriteStartupLog("Service fully initialized and running", LogLevel.INFORMATION);
         Global.WriteStartupLog("*************************************************************", LogLevel.INFORMATION);
      }

      /// <summary>
      /// Triggers for the HTML preview cache clean up.
      /// </summary>
      /// <param name="stateInfo">Not used, but required since this is used as a <see cref="System.Threading.TimerCallback"/> delegage callback.</param>
      static void CleanUpHtmlPreviewsCacheCallback(object stateInfo)
      {
         // This runs on a timer thread, first right after startup and then every
         // HTML_PREVIEW_CACHE_CLEANUP_TIMER_MINUTES. It writes through Global.Logger.
         Global.Logger.Write("Clean up HTML preview cache: START", LogLevel.DEBUG);
         var directories = Global.GetDeletableHtmlPreviewCacheDirectories();
         if (directories != null)
         {
            int directoriesCount = directories.Count();
            for (int i = 0; i < directoriesCount; i++)
            {
               Global.Logger.Write(string.Format("Try to delete '{0}'", directories[i]), LogLevel.VERBOSE);
               try
               {
                  // Each folder is deleted recursively in its own try block, so one locked or
                  // missing folder is logged without stopping the rest.
                  System.IO.Directory.Delete(directories[i], true);
               }
               catch (Exception ex)
               {
                  Global.Logger.WriteError(ex);
               }
            }
         }

         Global.Logger.Write("Clean up HTML preview cache: DONE", LogLevel.DEBUG);
      }

      /// <summary>
      /// Gets the deletable cached HTML directories.
      /// </summary>
      /// <returns>The full path to the cached preview sub directories those can be physical deleted.</returns>
      static string[] GetDeletableHtmlPreviewCacheDirectories()
      {
         List<string> directories = new List<string>();
         // Only the direct subfolders of the cache path are examined, and files directly in it are
         // left alone.
         string basePath = Utils.MapPath("~/" + ServiceContext.HtmlPreviewsCachePath);

         // does the physical cache preview directory exists ?
         if (!(string.IsNullOrEmpty(basePath)) && Directory.Exists(basePath))
         {
            // get all sub directories underneath
            Global.Logger.Write(string.Format("Get all deletable sub directories underneath '{0}'", basePath), LogLevel.VERBOSE);
            DirectoryInfo baseDirInfo = new DirectoryInfo(basePath);
            var subDirs = baseDirInfo.GetDirectories();
            Global.Logger.Write(string.Format("Found '{0}' directories at all", subDirs.Length), LogLevel.VERBOSE);

            // get the current timestamp to check for expired directories
            DateTime utcNow = DateTime.UtcNow;

            // iterate
            foreach (var sd in subDirs)
            {
               // check for the expiration
               if ((utcNow - sd.CreationTimeUtc).TotalMinutes >= ServiceContext.CacheHtmlPreviewsMinutes)
               {
                  // add the expired one to the list of removable preview directories
                  directories.Add(sd.FullName);
               }
            }

            // A folder is expired once its creation time is at least CacheHtmlPreviewsMinutes old.
            // With 60, a folder created 75 minutes ago is listed and one created 30 minutes ago is
            // not, while 0 lists every folder.
            Global.Logger.Write(string.Format("Found '{0}' directories to delete", directories.Count), LogLevel.VERBOSE);
         }

         // The result is always an array, and it is empty when the cache folder does not exist.
         return directories.ToArray();
      }

      /// <summary>
      /// Indents the startup log.
      /// </summary>
      internal static void IndentStartupLog()
      {
         startupLoggerIndentionLevel++;
      }

      /// <summary>
      /// Unindents the startup log.
      /// </summary>
      internal static void UnindentStartupLog()
      {
         // The level is clamped at zero, so an extra unindent has no effect on later messages.
         startupLoggerIndentionLevel--;
         if (startupLoggerIndentionLevel < 0)
         {
            startupLoggerIndentionLevel = 0;
         }
      }

      /// <summary>
      /// The message and stack trace are written one level deeper than the "Exception:" line, and
      /// the previous level is restored afterwards.
      /// </summary>
      internal static void WriteStartupLogException(Exception ex, LogLevel logLevel = LogLevel.ERROR)
      {
         Global.WriteStartupLog("Exception:", logLevel);
         Global.IndentStartupLog();
         Global.WriteStartupLog(string.Format("Message: {0}", ex.Message), logLevel);
         Global.WriteStartupLog(string.Format("StackTrace: {0}", ex.StackTrace), logLevel);
         Global.UnindentStartupLog();
      }

      /// <summary>
      /// Writes the startup log message.
      /// </summary>
      /// <param name="content">The string to write into the LogStream.</param>
      /// <param name="logLevel">The LogLevel for the message.</param>
      internal static void WriteStartupLog(string content, LogLevel logLevel = LogLevel.INFORMATION)
      {
         // One tab is prefixed per indentation level, so at level 1 "Message: x" is written as
         // "\tMessage: x". StartupLogger must already be set.
         string tmp = content;
         for (int i = 0; i < startupLoggerIndentionLevel; i++)
         {
            tmp = "\t" + tmp;
         }

         StartupLogger.Write(tmp, logLevel);
      }

      /// <summary>
      /// Gets the file version.
      /// </summary>
      /// <param name="fileName">Name of the file.</param>
      /// <returns></returns>
      string GetFileVersion(string fileName)
      {
         // Any failure, or a null version info, returns a fixed message instead of throwing, so
         // startup continues without a version.
         try
         {
            System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(fileName);
            if (fvi == null)
            {
               return "Can not fetch the file version info";
            }
            return fvi.FileVersion;
         }
         catch (Exception)
         {
            return "Can not fetch the file version info";
         }
      }

      /// <summary>
      /// Gets the service connection.
      /// </summary>
      /// <param name="logger">The logger.</param>
      /// <returns>
      /// The service connection to the <see cref="IPrinemexConnection" />.
      /// </returns>
      IPrinemexConnection GetServiceConnection(ILogging logger)
      {
         try
         {
            return PrinemexConnectionManager.ServiceConnection;
         }
         catch (Exception ex)
         {
            // The error is logged first. A message containing "80070005" is replaced by an
            // exception with a service-startup access-denied text, and any other exception is
            // rethrown unchanged.
            logger.WriteError(ex);

            string NO_AUTHORIZATION_TO_START_SERVICE =
               @"Error during service startup. No prinemex session could be established for the application pool user identity: ";
            if (ex.Message.Contains("80070005"))
            {
               throw new Exception(NO_AUTHORIZATION_TO_START_SERVICE + "Access denied");
            }

            throw;
         }
      }

      #endregion //Event Handling

      #region Start-Help Methods

      /// <summary>
      /// Handles the <see cref="E:Application_BeginRequest"/> event.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> object that contains the event data.</param>
      protected void Application_BeginRequest(Object sender, EventArgs e)
      {
         // The HTTP method is compared case-insensitively, and only OPTIONS requests are handled
         // here.
         if (HttpContext.Current.Request.HttpMethod.ToLower() == "options")
         {
            var origin = HttpContext.Current.Request.Headers["Origin"];
            // The request's Origin is echoed back, or "*" when none is sent. "Vary: Origin" marks
            // the response as depending on that header for caches.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", string.IsNullOrEmpty(origin) ? "*" : origin);
            HttpContext.Current.Response.AddHeader("Vary", "Origin");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "GET, POST, PUT, DELETE");
            // Access-Control-Allow-Credentials is only added when the response does not already
            // carry it, so the header is not added a second time.
            if (string.IsNullOrEmpty(HttpContext.Current.Response.Headers["Access-Control-Allow-Credentials"]))
            {
               HttpContext.Current.Response.AddHeader("Access-Control-Allow-Credentials", "true");
            }
            // The headers the client asks for in Access-Control-Request-Headers are all echoed
            // back as allowed.
            var allowHeaders = HttpContext.Current.Request.Headers["Access-Control-Request-Headers"];
            if (!string.IsNullOrEmpty(allowHeaders))
            {
               HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", allowHeaders);
            }
            // Response.End ends the request here, so an OPTIONS request never reaches the Web API
            // routes.
            HttpContext.Current.Response.End();
         }
      }

      #endregion //Start-Help Methods
   }
}
