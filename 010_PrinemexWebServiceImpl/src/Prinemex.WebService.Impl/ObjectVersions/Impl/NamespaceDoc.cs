using System.Runtime.CompilerServices;

namespace Prinemex.WebService.ObjectVersions.Impl
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
