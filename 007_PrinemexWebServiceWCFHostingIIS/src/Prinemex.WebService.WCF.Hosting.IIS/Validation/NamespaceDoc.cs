/*
 * Declares an empty internal class in this namespace, marked CompilerGenerated.
 */
using System.Runtime.CompilerServices;

namespace Prinemex.WebService.WCF.Hosting.IIS.Validation
{
  [CompilerGenerated]
  internal class NamespaceDoc
  {
  }
}
