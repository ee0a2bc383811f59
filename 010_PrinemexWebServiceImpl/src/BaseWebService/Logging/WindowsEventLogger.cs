using System;
using System.Diagnostics;

namespace Prinemex.WebService.Logging.Impl
{
  /// <summary>
  /// <para>Writes messages that must not get lost (start-up and connection failures) to the system's log.</para>
  /// <para>On Windows that is the application event log (source "Prinemex WebService"); where there is no
  /// event log (Linux/Mono) or the source can not be used, the message goes to the service's log
  /// (<see cref="GlobalLog"/>) or, before that exists, to the trace listeners. It never throws.</para>
  /// </summary>
  public static class WindowsEventLogger
  {
    /// <summary>
    /// The event source.
    /// </summary>
    public const string EventSource = "Prinemex WebService";

    private const string EventLogName = "Application";

    /// <summary>
    /// Writes the message.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="entryType">The kind of the entry.</param>
    public static void WriteEventLog(string message, EventLogEntryType entryType)
    {
      if (string.IsNullOrEmpty(message))
      {
        return;
      }

      if (Environment.OSVersion.Platform == PlatformID.Win32NT && TryWriteEventLog(message, entryType))
      {
        return;
      }

      try
      {
        var logger = GlobalLog.Logger;
        if (logger != null)
        {
          logger.Write(message, ToLogLevel(entryType));
          return;
        }

        switch (entryType)
        {
          case EventLogEntryType.Error:
          case EventLogEntryType.FailureAudit:
            Trace.TraceError("{0}: {1}", EventSource, message);
            break;
          case EventLogEntryType.Warning:
            Trace.TraceWarning("{0}: {1}", EventSource, message);
            break;
          default:
            Trace.TraceInformation("{0}: {1}", EventSource, message);
            break;
        }
      }
      catch (Exception)
      {
        // the event log is the last resort, nothing is left to report to
      }
    }

    private static bool TryWriteEventLog(string message, EventLogEntryType entryType)
    {
      try
      {
        if (!EventLog.SourceExists(EventSource))
        {
          EventLog.CreateEventSource(EventSource, EventLogName);
        }
        EventLog.WriteEntry(EventSource, message, entryType);
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    private static LogLevel ToLogLevel(EventLogEntryType entryType)
    {
      switch (entryType)
      {
        case EventLogEntryType.Error:
        case EventLogEntryType.FailureAudit:
          return LogLevel.Error;
        case EventLogEntryType.Warning:
          return LogLevel.Warning;
        default:
          return LogLevel.Info;
      }
    }
  }
}
