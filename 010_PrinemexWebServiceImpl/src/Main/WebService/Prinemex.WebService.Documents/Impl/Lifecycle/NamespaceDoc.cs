/*
 * Declares an empty internal class with no members or logic.
 */
namespace Prinemex.WebService.Documents.Impl.Lifecycle
{
    internal class NamespaceDoc
    {
    }
}
