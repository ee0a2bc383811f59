/*
 * Declares an empty internal class, with no members, in this namespace.
 */
namespace Prinemex.WebService.Authentication
{
    internal class NamespaceDoc
    {
    }
}
