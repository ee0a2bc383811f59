/*
 * Declares an empty internal class; it has no members or behaviour.
 */
namespace Prinemex.WebService.WCF.Service.Response
{
  internal class NamespaceDoc
  {
  }
}
