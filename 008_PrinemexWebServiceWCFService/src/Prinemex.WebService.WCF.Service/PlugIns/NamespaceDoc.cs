/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace Prinemex.WebService.WCF.Service.PlugIns
{
  internal class NamespaceDoc
  {
  }
}
