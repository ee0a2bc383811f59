using System.Runtime.CompilerServices;

namespace Prinemex.WebService.ObjectVersions
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
