namespace Prinemex.WebService.Logging.Impl
{
  /// <summary>
  /// <para>Classes for the logging of web services.</para>
  /// </summary>
  internal class NamespaceDoc
  {
  }
}
