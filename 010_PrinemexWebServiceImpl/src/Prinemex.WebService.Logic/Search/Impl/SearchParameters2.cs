namespace Prinemex.WebService.Search.Impl
{
    /// <summary>
    /// Search parameters with a result limit.
    /// </summary>
    public class SearchParameters2 : SearchParameters, ISearchParameters2
    {
        /// <summary>
        /// Gets or sets the maximum number of results.
        /// </summary>
        public int Limit
        {
            get; set;
        }

        public SearchParameters2()
        {
            // Limit starts at 0; this class applies no range check to it.
            Limit = 0;
        }
    }
}
