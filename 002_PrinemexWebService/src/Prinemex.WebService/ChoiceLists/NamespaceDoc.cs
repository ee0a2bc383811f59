/*
 * Declares an empty class, internal by default, with no members.
 */
namespace Prinemex.WebService.ChoiceLists
{
    class NamespaceDoc
    {
    }
}
