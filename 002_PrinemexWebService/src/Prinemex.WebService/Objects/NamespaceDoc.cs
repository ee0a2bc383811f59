/*
 * Declares an empty class, internal by default, with no members.
 */
namespace Prinemex.WebService.Objects
{
    class NamespaceDoc
    {
    }
}
