/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace Prinemex.WebService.DTO.Impl
{
    internal class NamespaceDoc
    {
    }
}
