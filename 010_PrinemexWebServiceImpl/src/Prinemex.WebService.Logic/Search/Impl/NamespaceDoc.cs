/*
 * Empty internal class whose only member is a public no-argument constructor.
 */
namespace Prinemex.WebService.Search.Impl
{
    internal class NamespaceDoc
    {
        public NamespaceDoc()
        {
        }
    }
}
