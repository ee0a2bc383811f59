/*
 * Adds an integer Timeout on top of the Limit from ISearchParameters2.
 */
namespace Prinemex.WebService.Search
{
    public interface ISearchParameters3 : ISearchParameters2
    {
        int Timeout { get; set; }
    }
}
