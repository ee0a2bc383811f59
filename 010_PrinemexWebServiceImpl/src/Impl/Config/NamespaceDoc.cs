using System.Runtime.CompilerServices;

namespace Prinemex.WebService.Impl.Config
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
