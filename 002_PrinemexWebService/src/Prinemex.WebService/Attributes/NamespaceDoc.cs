/*
 * Declares an empty internal class, without members, in this namespace.
 */
namespace Prinemex.WebService.Attributes
{
    internal class NamespaceDoc
    {
    }
}
