using System.Runtime.CompilerServices;

namespace Prinemex.WebService.Configuration.Impl
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
