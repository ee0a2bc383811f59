namespace Prinemex.WebService.Search.Impl
{
    /// <summary>
    /// Search result indicating whether further results are available.
    /// </summary>
    public class SearchResult2 : SearchResult, ISearchResult2
    {
        public SearchResult2()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether more results are available.
        /// </summary>
        public bool HasMoreResults
        {
            // Defaults to false; nothing in this class sets it.
            get; set;
        }
    }
}
