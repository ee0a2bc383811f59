using System.Runtime.CompilerServices;

namespace Prinemex.WebService.Sorting.Impl
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
