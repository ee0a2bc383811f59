using log4net;

namespace Prinemex.WebService.Logging.Impl
{
  /// <summary>
  /// <para>Provides access to the global logger.</para>
  /// </summary>
  public static class GlobalLog
  {
    /// <summary>
    /// <para>Gets or sets the logger.</para>
    /// </summary>
    public static ILogging Logger { get; set; }
  }
}
