/*
 * Runs the one-time startup of the WCF service. Initialize builds the Unity container, reads the
 * service configuration, copies its values into ServiceContext, registers services and AutoMapper
 * mappings, and finally configures plug-ins. The static properties it sets, above all Container,
 * Logger and WCFServiceConfiguration, are shared with the rest of the host; for example,
 * PlugInServiceHost resolves services from Container and writes to Logger. Initialize must
 * therefore run before any service host is built. The startup helpers write through StartupLogger
 * with a shared indentation level and rely on Initialize having set that logger first.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using Unity;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Configuration;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.DTO;
using Prinemex.WebService.DTO.Impl;
using Prinemex.WebService.Impl.DI;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Mapping;
using Prinemex.WebService.WCF.Contracts;
using Prinemex.WebService.WCF.Hosting.IIS.Configuration;
using Prinemex.WebService.WCF.Hosting.IIS.DI;
using Prinemex.WebService.WCF.Hosting.IIS.PlugIns;
using Prinemex.WebService.WCF.Service.Configuration;

namespace Prinemex.WebService.WCF.Hosting.IIS
{
  /// <summary>
  ///   Bootstrapper for global application events such as application start.
  ///   Since this class is based on global events, no access to httpcontext is possible!
  /// </summary>
  public class ServiceInitialization
  {
    /// <summary>
    /// Number of tabs WriteStartupLog appends. It is raised and lowered in pairs by
    /// IndentStartupLog and UnindentStartupLog and is never left below zero.
    /// </summary>
    private static int startupLoggerIndentionLevel;

    internal static PrinemexServerDetails WMServerDetails { get; set; }

    /// <summary>
    ///   The WCF service configuration
    /// </summary>
    public static IWCFServiceConfiguration6 WCFServiceConfiguration { get; set; }

    /// <summary>
    ///   The current Logger instance
    /// </summary>
    public static ILogging Logger { get; set; }

    /// <summary>
    ///   Holds the service assembly version (used to compare logfile marker with installed service)
    /// </summary>
    public static string ServiceVersion { get; set; }

    /// <summary>
    ///   The IoC container
    /// </summary>
    public static IUnityContainer Container { get; set; }

    /// <summary>
    ///   The mapping instance between DTO interface types and POCO interface/class types
    /// </summary>
    public static IMappingManager MappingManager { get; set; }

    /// <summary>
    /// Logger used only for startup messages. It is null until Initialize resolves it, so
    /// WriteStartupLog fails if called earlier.
    /// </summary>
    private static ILogging StartupLogger { get; set; }

    /// <summary>
    ///   Initializes this instance.
    /// </summary>
    public static void Initialize()
    {
      // ServiceContext is filled step by step from the configuration as startup proceeds.
      ServiceContext.WebServiceAccessLayer = "WCF";
      // The version is the file version of this assembly's file, or the error text from
      // GetFileVersion if that cannot be read.
      ServiceVersion = GetFileVersion(typeof(ServiceInitialization).Assembly.Location, Logger);
      ServiceContext.WebserviceVersion = ServiceVersion;

      Container = new UnityContainer();
      Prinemex.WebService.Impl.DI.UnityConfig.RegisterLogging(Container);
      // The startup logger runs at Trace so everything WCFServiceConfiguration6 logs while reading
      // the configuration is written. It is then lowered to the configured level.
      StartupLogger = Container.Resolve<ILogging>();
      StartupLogger.SetLogLevel(LogLevel.Trace);

      WCFServiceConfiguration = new WCFServiceConfiguration6(StartupLogger);
      StartupLogger.SetLogLevel(WCFServiceConfiguration.LogLevel);

      // A logger resolved again from the container becomes both Logger and GlobalLog.Logger, set
      // to the configured level.
      var logger = Container.Resolve<ILogging>();
      logger.SetLogLevel(WCFServiceConfiguration.LogLevel);
      ServiceContext.LogLevel = WCFServiceConfiguration.LogLevel;
      Logger = logger;
      GlobalLog.Logger = logger;

      WriteStartupLog("*************************************************************");
      WriteStartupLog("Starting service...");
      WriteStartupLog("*************************************************************");
      WriteStartupLog(string.Format("Log level: {0}", WCFServiceConfiguration.LogLevel));

      // Configure Prinemex Server & Drive
      WriteStartupLog(string.Format("Prinemex Server: {0}", WCFServiceConfiguration.PrinemexServer));
      ServiceContext.PrinemexServer = WCFServiceConfiguration.PrinemexServer;
      ServiceContext.DefaultDomain = WCFServiceConfiguration.DefaultDomain;
      WriteStartupLog(string.Format("Default domain: {0}", ServiceContext.DefaultDomain ?? string.Empty));
      //verify the service prinemex connection
      IPrinemexConnection prinemexConnection = GetServiceConnection(logger);
      if (prinemexConnection != null)
      {
        WriteStartupLog(string.Format("Service prinemex user: {0}", prinemexConnection.UserDownLevelLogonName));
      }
      WriteStartupLog(string.Format("Prinemex Drive: {0}", WCFServiceConfiguration.PrinemexDrive));
      ServiceContext.PrinemexDrive = WCFServiceConfiguration.PrinemexDrive;

      // Configure Host
      WriteStartupLog(string.Format("Custom host: {0}", WCFServiceConfiguration.Host));
      ServiceContext.Host = WCFServiceConfiguration.Host;

      WriteStartupLog(string.Format("Client language evaluation enabled: {0}", WCFServiceConfiguration.EvaluateClientLanguage));
      ServiceContext.EvaluateClientLanguage = WCFServiceConfiguration.EvaluateClientLanguage;

      // Configure Miscellaneous
      WriteStartupLog(string.Format("Tracing enabled: {0}", WCFServiceConfiguration.TracingEnabled));
      ServiceContext.TracingEnabled = WCFServiceConfiguration.TracingEnabled;

      WriteStartupLog("Register types for the dependency injection container...", LogLevel.Trace);
      // Registration must come before IMappingManager is resolved on the next line, and
      // MappingManager must exist before the AutoMapper configuration further down.
      CompositionRoot.RegisterServices(Container);

      MappingManager = Container.Resolve<IMappingManager>();

      WriteStartupLog(string.Format("Support 64Bit-IDs: {0}", WCFServiceConfiguration.ClientSupports64BitID));
      ServiceContext.ClientSupports64BitID = WCFServiceConfiguration.ClientSupports64BitID;

      WriteStartupLog(string.Format("Default upload location: {0}", WCFServiceConfiguration.DefaultUploadLocation));
      ServiceContext.DefaultUploadLocation = WCFServiceConfiguration.DefaultUploadLocation;

      WriteStartupLog(string.Format("Session timeout: {0} minute(s)",
        WCFServiceConfiguration.SessionTimeoutMinutes.ToString()));
      ServiceContext.SessionTimeoutMinutes = WCFServiceConfiguration.SessionTimeoutMinutes;

      WriteStartupLog(string.Format("Users Cache Expiration Time: {0} minute(s)",
        WCFServiceConfiguration.CacheUsersMinutes.ToString()));
      ServiceContext.CacheUsersMinutes = WCFServiceConfiguration.CacheUsersMinutes;

      WriteStartupLog(string.Format("User-Groups Cache Expiration Time: {0} minute(s)",
        WCFServiceConfiguration.CacheUserGroupsMinutes.ToString()));
      ServiceContext.CacheUserGroupsMinutes = WCFServiceConfiguration.CacheUserGroupsMinutes;

      WriteStartupLog(string.Format("HTML-Previews Cache Expiration Time: {0} minute(s)",
        WCFServiceConfiguration.CacheHtmlPreviewsMinutes.ToString()));
      ServiceContext.CacheHtmlPreviewsMinutes = WCFServiceConfiguration.CacheHtmlPreviewsMinutes;

      //Setting 'UseOldPreview'
      string setting = "UseOldPreview";
      // The setting is optional, and when it is absent UseOldPreview keeps its current value. A
      // value Convert.ChangeType cannot read as a boolean, such as "yes", is logged and treated as
      // false.
      if (ConfigurationManager.AppSettings[setting] != null)
      {
        try
        {
          ServiceContext.UseOldPreview = (bool)Convert.ChangeType(ConfigurationManager.AppSettings[setting], typeof(bool), CultureInfo.InvariantCulture);
        }
        catch (Exception ex)
        {
          StartupLogger.WriteError(ex);
          ServiceContext.UseOldPreview = false;
        }
      }

      //Setting 'PreviewGenerationTimeout'
      string s = "PreviewGenerationTimeout";
      // A missing, non-numeric or too small value falls back to 30000, since Convert.ChangeType
      // throws for a null setting. For example, "500" or "1000" fails the check below, while
      // "60000" is kept.
      try
      {
        ServiceContext.PreviewGenerationTimeout = (int)Convert.ChangeType(ConfigurationManager.AppSettings[s], typeof(int), CultureInfo.InvariantCulture);
        if (ServiceContext.PreviewGenerationTimeout <= 1000)  
        {
            // This will cause in worst case a SOAP-Communication Timeout (for Fat-Client connections > 1000 (which would be 1sec), at least 60000 (60sec) is sensible
            throw new Exception(string.Format("Setting '{0}' to low: {1}", s, ServiceContext.PreviewGenerationTimeout));
        }
      }
      catch (Exception ex)
      {
        StartupLogger.Write("Error during reading the preview generation timeout setting", LogLevel.Error);
        StartupLogger.WriteError(ex);
        // ReSharper disable RedundantAssignment
        ServiceContext.PreviewGenerationTimeout = 30000;  // 30 seconds is plenty of time! And less than we should await for 'Preview Manager(SOAP) and WEB(HTTP)' - so the user will see the error and not just no respond. or lost connection. without reason
        // ReSharper restore RedundantAssignment
      }
      WriteStartupLog("Preview generation timeout set to:" + ServiceContext.PreviewGenerationTimeout);

      WriteStartupLog("Setup AutoMapper DTO-Mappings...", LogLevel.Trace);
      // Both the DTO and the contract mappings go into the same MapperConfig held by
      // MappingManager.
      DTO.Impl.AutoMapperConfig.ConfigureMappings(MappingManager.MapperConfig);
      Contracts.AutoMapperConfig.ConfigureMappings(MappingManager.MapperConfig);

      WriteStartupLog("Load PlugIns...");
      // Plug-in configuration messages are logged one level deeper, and the unindent afterwards
      // restores the level.
      IndentStartupLog();
      PlugInConfig.ConfigurePlugIns(Container);
      UnindentStartupLog();

      WriteStartupLog("*********************************************************************************");
      WriteStartupLog("Service fully initialized and running");
      WriteStartupLog("*********************************************************************************");
    }

    internal static void IndentStartupLog()
    {
      startupLoggerIndentionLevel++;
    }

    /// <summary>
    /// The level is clamped at zero, so an unmatched unindent does not cancel the effect of the
    /// next IndentStartupLog.
    /// </summary>
    internal static void UnindentStartupLog()
    {
      startupLoggerIndentionLevel--;
      if (startupLoggerIndentionLevel < 0)
      {
        startupLoggerIndentionLevel = 0;
      }
    }

    /// <summary>
    /// The message and stack trace are written one level deeper than the "Exception:" header, and
    /// the level is restored afterwards.
    /// </summary>
    internal static void WriteStartupLogException(Exception ex, LogLevel logLevel = LogLevel.Error)
    {
      WriteStartupLog("Exception:", logLevel);
      IndentStartupLog();
      WriteStartupLog(string.Format("Message: {0}", ex.Message), logLevel);
      WriteStartupLog(string.Format("StackTrace: {0}", ex.StackTrace), logLevel);
      UnindentStartupLog();
    }

    /// <summary>
    /// Indentation is added as trailing tabs after the content. At level 2, "Load" is written as
    /// "Load" followed by two tabs.
    /// </summary>
    internal static void WriteStartupLog(string content, LogLevel logLevel = LogLevel.Info)
    {
      var s = content;
      for (int i = 0; i < startupLoggerIndentionLevel; i++)
      {
        s += "\t";
      }
      StartupLogger.Write(s, logLevel);
    }

    /// <summary>
    /// On a null version info or any exception, it logs through the given logger and returns a
    /// fixed error text in place of a version.
    /// </summary>
    private static string GetFileVersion(string fileName, ILogging logger)
    {
      try
      {
        var fileVersionInfo = FileVersionInfo.GetVersionInfo(fileName);
        if (fileVersionInfo == null)
        {
          logger.Write("Can not fetch the file version info", LogLevel.Error);
          return "Can not fetch the file version info";
        }
        return fileVersionInfo.FileVersion;
      }
      catch (Exception exc)
      {
        logger.WriteError(exc);
        return "Can not fetch the file version info";
      }
    }

    /// <summary>
    /// Failures are logged and then rethrown. An exception whose message contains 80070005 is
    /// replaced by a new Exception with an access-denied message, and any other is rethrown
    /// unchanged with its original stack trace.
    /// </summary>
    private static IPrinemexConnection GetServiceConnection(ILogging logger)
    {
      try
      {
        return PrinemexConnectionManager.ServiceConnection;
      }
      catch (Exception e)
      {
        logger.WriteError(e);
        const string error = "Error during service startup. No prinemex session could be established for the application pool user identity: ";

        if (e.Message.Contains("80070005")) // access denied
        {
          throw new Exception(error + "Access denied");
        }
        throw;
      }
    }
  }
}
