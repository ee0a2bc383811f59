/*
 * Declares an empty internal class holding no members or behaviour.
 */
namespace Prinemex.WebService.WCF.Service
{
  internal class NamespaceDoc
  {
  }
}
