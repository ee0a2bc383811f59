namespace Prinemex.WebService.Search.Impl
{
    /// <summary>
    /// Search parameters with a timeout.
    /// </summary>
    public class SearchParameters3 : SearchParameters2, ISearchParameters3
    {
        /// <summary>
        /// Gets or sets the search timeout.
        /// </summary>
        public int Timeout
        {
            get; set;
        }

        public SearchParameters3()
        {
            // Timeout starts at 0; no unit or range check is applied here.
            Timeout = 0;
        }
    }
}
