/*
 * An empty class, internal because it states no access modifier.
 */
namespace Prinemex.WebService.Search.Controllers.Search
{
    class NamespaceDoc
    {
    }
}
