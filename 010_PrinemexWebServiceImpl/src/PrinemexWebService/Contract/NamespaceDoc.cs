using System.Runtime.CompilerServices;

namespace Prinemex.WebService.Contract
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
