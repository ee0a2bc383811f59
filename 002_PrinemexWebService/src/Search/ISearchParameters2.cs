/*
 * Adds an integer Limit to ISearchParameters without changing it.
 */
namespace Prinemex.WebService.Search
{
    public interface ISearchParameters2 : ISearchParameters
    {
        int Limit { get; set; }
    }
}
