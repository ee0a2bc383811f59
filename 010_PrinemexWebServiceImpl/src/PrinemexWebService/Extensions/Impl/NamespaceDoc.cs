using System.Runtime.CompilerServices;

namespace Prinemex.WebService.Extensions.Impl
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
