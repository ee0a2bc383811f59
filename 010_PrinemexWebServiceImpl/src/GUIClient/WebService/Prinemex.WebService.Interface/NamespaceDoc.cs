using System.Runtime.CompilerServices;

namespace Prinemex.WebService.Interface
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
