/*
 * An empty internal class with no members and no behavior.
 */
namespace Prinemex.WebService.Mapping.Impl
{
    internal class NamespaceDoc
    {
    }
}
