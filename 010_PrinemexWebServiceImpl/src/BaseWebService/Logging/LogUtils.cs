/*
 * Writes a trace message at verbose level, but only when tracing is on, a global logger is set and
 * the message has visible text.
 */
using Prinemex.WebService.Context.Impl;

namespace Prinemex.WebService.Logging.Impl
{
  public static class LogUtils
  {
    public static void Trace(string message)
    {
      if (!ServiceContext.TracingEnabled || GlobalLog.Logger == null || string.IsNullOrWhiteSpace(message))
        return;

      GlobalLog.Logger.Write(message, LogLevel.Verbose);
    }
  }
}
