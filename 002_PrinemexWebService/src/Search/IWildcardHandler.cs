/*
 * Maps one string expression to another string, with its wildcards handled.
 */
namespace Prinemex.WebService.Search
{
    public interface IWildcardHandler
    {
        string HandleWildcards(string expression);
    }
}
