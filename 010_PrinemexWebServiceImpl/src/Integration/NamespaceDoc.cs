using System.Runtime.CompilerServices;

namespace Prinemex.WebService.Integration
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
