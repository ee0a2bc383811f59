/*
 * Declares an empty internal class, with no members, in this namespace.
 */
namespace Prinemex.WebService.Search
{
    internal class NamespaceDoc
    {
    }
}
