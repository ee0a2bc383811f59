/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace Prinemex.WebService.WebAPI.Authentication
{
  internal class NamespaceDoc
  {
  }
}
