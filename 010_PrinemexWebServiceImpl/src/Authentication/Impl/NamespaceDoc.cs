using System.Runtime.CompilerServices;
using Prinemex.WebService.Impl.Config;

namespace Prinemex.WebService.Authentication.Impl
{
  /// <summary>
  /// The namespace doc.
  /// </summary>
  [CompilerGenerated]
  class NamespaceDoc
  {}
}
