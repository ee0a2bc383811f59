using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using log4net;
using log4net.Config;
using log4net.Core;
using Prinemex.WebService.Context;
using Prinemex.WebService.Context.Impl;

namespace Prinemex.WebService.Logging.Impl
{
  /// <summary>
  /// <para>The <see cref="ILogging"/> of the web service, written on log4net.</para>
  /// <para>log4net is configured once from the application's configuration file (its log4net section);
  /// without such a section the log goes to the console. Messages more verbose than the level set with
  /// <see cref="SetLogLevel"/> are left out. The properties of the current request (its short id and the
  /// <see cref="IRequestContext4.LogProperties"/>, e.g. the http headers to log) are attached to every
  /// event, so a layout can print them with %property{name}.</para>
  /// </summary>
  public class LoggingForNet : ILogging
  {
    /// <summary>
    /// The name of the log4net logger.
    /// </summary>
    public const string LoggerName = "Prinemex.WebService";

    /// <summary>
    /// The log4net property holding the short id of the current request.
    /// </summary>
    public const string RequestIdProperty = "RequestId";

    /// <summary>
    /// The key under which the request context keeps its identifier in the logical call context.
    /// </summary>
    private const string RequestContextIdentifierKey = "##RequestContextIdentifier##";

    private static readonly Lazy<bool> configured = new Lazy<bool>(Configure);

    private readonly ILog log;

    private volatile int logLevel = (int)LogLevel.Info;

    /// <summary>
    /// Initializes a new instance of the <see cref="LoggingForNet"/> class.
    /// </summary>
    public LoggingForNet()
    {
      var unused = configured.Value;
      log = LogManager.GetLogger(typeof(LoggingForNet).Assembly, LoggerName);
    }

    /// <summary>
    /// Gets the level set with <see cref="SetLogLevel"/>.
    /// </summary>
    public LogLevel LogLevel
    {
      get { return (LogLevel)logLevel; }
    }

    /// <summary>
    /// Writes the message with level Info.
    /// </summary>
    public void Write(string message)
    {
      Write(message, LogLevel.Info);
    }

    /// <summary>
    /// Writes the message with the given level.
    /// </summary>
    public void Write(string message, LogLevel logLevel)
    {
      Log(logLevel, message, null);
    }

    /// <summary>
    /// Writes the exception (message and stack trace) with level Error.
    /// </summary>
    public void WriteError(Exception exception)
    {
      if (exception == null)
      {
        return;
      }
      Log(LogLevel.Error, exception.Message, exception);
    }

    /// <summary>
    /// Sets the most verbose level that is written; None writes nothing.
    /// </summary>
    public void SetLogLevel(LogLevel logLevel)
    {
      this.logLevel = (int)logLevel;
    }

    /// <summary>
    /// Tells whether messages of the given level are written.
    /// </summary>
    public bool IsEnabled(LogLevel level)
    {
      return level != LogLevel.None && (int)level <= logLevel && log.Logger.IsEnabledFor(ToLog4NetLevel(level));
    }

    private void Log(LogLevel level, string message, Exception exception)
    {
      try
      {
        if (!IsEnabled(level))
        {
          return;
        }

        var loggingEvent = new LoggingEvent(typeof(LoggingForNet), log.Logger.Repository, log.Logger.Name, ToLog4NetLevel(level), message, exception);
        AddRequestProperties(loggingEvent);
        log.Logger.Log(loggingEvent);
      }
      catch (Exception ex)
      {
        // logging must never break the caller
        System.Diagnostics.Trace.WriteLine("LoggingForNet: " + ex.Message + " (message: " + message + ")");
      }
    }

    /// <summary>
    /// Attaches the properties of the current request, if the call runs inside one.
    /// </summary>
    private static void AddRequestProperties(LoggingEvent loggingEvent)
    {
      // Only look at the request context when the call context already belongs to a request;
      // RequestContext.Current would otherwise create a context for a background thread.
      if (CallContext.LogicalGetData(RequestContextIdentifierKey) == null)
      {
        return;
      }

      IRequestContext requestContext = RequestContext.Current;
      var requestContext2 = requestContext as IRequestContext2;
      if (requestContext2 != null)
      {
        loggingEvent.Properties[RequestIdProperty] = requestContext2.RequestContextIdShort;
      }

      var requestContext4 = requestContext as IRequestContext4;
      if (requestContext4 != null && requestContext4.LogProperties != null)
      {
        foreach (KeyValuePair<string, string> property in requestContext4.LogProperties)
        {
          loggingEvent.Properties[property.Key] = property.Value;
        }
      }
    }

    private static Level ToLog4NetLevel(LogLevel level)
    {
      switch (level)
      {
        case LogLevel.FATAL:
          return Level.Fatal;
        case LogLevel.Error:
          return Level.Error;
        case LogLevel.Warning:
          return Level.Warn;
        case LogLevel.Info:
          return Level.Info;
        case LogLevel.Debug:
          return Level.Debug;
        case LogLevel.Trace:
          return Level.Trace;
        default:
          return Level.Off;
      }
    }

    /// <summary>
    /// Configures log4net once: from the log4net section of the application's configuration file,
    /// or, if there is none, with a console appender.
    /// </summary>
    private static bool Configure()
    {
      var repository = LogManager.GetRepository(typeof(LoggingForNet).Assembly);
      if (!repository.Configured)
      {
        try
        {
          XmlConfigurator.Configure(repository);
        }
        catch (Exception ex)
        {
          System.Diagnostics.Trace.WriteLine("LoggingForNet: log4net can not be configured from the application's configuration: " + ex.Message);
        }

        if (!repository.Configured)
        {
          BasicConfigurator.Configure(repository);
        }
      }
      return true;
    }
  }
}
