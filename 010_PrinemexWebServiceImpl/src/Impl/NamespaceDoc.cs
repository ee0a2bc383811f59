using System.Runtime.CompilerServices;
using Prinemex.WebService.Impl.Config;

namespace Prinemex.WebService.Impl
{
  /// <summary>
  /// namespace doc
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
