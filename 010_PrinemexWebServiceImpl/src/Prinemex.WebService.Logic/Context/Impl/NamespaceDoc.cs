/*
 * Empty internal class whose only member is a public no-argument constructor.
 */
namespace Prinemex.WebService.Context.Impl
{
    internal class NamespaceDoc
    {
        public NamespaceDoc()
        {
        }
    }
}
