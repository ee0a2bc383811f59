/*
 * Declares an empty internal class in the object-type implementation namespace.
 */
namespace Prinemex.WebService.ObjectTypes.Impl
{
  class NamespaceDoc
  {
  }
}
