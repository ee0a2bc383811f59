/*
 * An empty internal class with no members or behavior.
 */
namespace Prinemex.WebService.Attributes.Impl
{
    internal class NamespaceDoc
    {
    }
}
