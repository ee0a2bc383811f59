using System.Runtime.CompilerServices;

namespace Prinemex.WebService.Interface.Impl
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
