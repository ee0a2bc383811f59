/*
 * An empty internal class with no members and no behavior.
 */
namespace Prinemex.WebService.PlugIns.Impl
{
    internal class NamespaceDoc
    {
    }
}
