using System;

namespace Prinemex.WebService.Search.Impl
{
    /// <summary>
    /// Identifies the search result to dispose.
    /// </summary>
    public class DisposeSearchParameter : IDisposeSearchParameter
    {
        /// <summary>
        /// Gets or sets the result identifier.
        /// </summary>
        public Guid ResultId
        {
            get; set;
        }

        /// <summary>
        /// ResultId stays Guid.Empty until a caller assigns it.
        /// </summary>
        public DisposeSearchParameter()
        {
        }
    }
}
