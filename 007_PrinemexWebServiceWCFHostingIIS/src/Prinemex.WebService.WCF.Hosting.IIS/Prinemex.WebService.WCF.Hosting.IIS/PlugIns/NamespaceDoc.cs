/*
 * Declares an empty internal class in this namespace, marked CompilerGenerated.
 */
using System.Runtime.CompilerServices;

namespace Prinemex.WebService.WCF.Hosting.IIS.PlugIns
{
  [CompilerGenerated]
  internal class NamespaceDoc
  {
  }
}
