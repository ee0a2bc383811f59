/*
 * Namespace holder with an empty internal class.
 */
namespace Prinemex.WebService.Documents.Impl
{
    class NamespaceDoc
    {

    }
}
