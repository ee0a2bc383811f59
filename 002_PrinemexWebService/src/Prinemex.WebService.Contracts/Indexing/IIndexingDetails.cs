/*
 * Result of an indexing-details lookup, reduced to one settable index-event flag.
 */
namespace Prinemex.WebService.Indexing
{
	public interface IIndexingDetails
	{
		bool IndexEventRequired { get; set; }
	}
}
