using System;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Indexing.Impl
{
    /// <summary>
    /// Represents the indexing provider that allows to perform operation related
    /// to indexing.
    /// </summary>
    public class IndexingProvider : IIndexingProvider
    {
        #region Private Variables
        private readonly IPrinemexConnection prinemexConnection;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="IndexingProvider"/> class.
        /// </summary>
        /// <param name="prinemexConnection">The prinemex connection object.</param>
        public IndexingProvider(IPrinemexConnection prinemexConnection)
        {
            // Rejecting null here means the methods can use the connection without checking it.
            this.prinemexConnection = prinemexConnection ?? throw new ArgumentNullException(nameof(prinemexConnection));
        }
        #endregion

        #region IIndexingProvider Members
        /// <summary>
        /// Gets the indexing details.
        /// </summary>
        /// <param name="objectIdentity">The object identity.</param>
        /// <returns>The information about indexing.</returns>
        public IIndexingDetails GetIndexingDetails(IWSObjectIdentity objectIdentity)
        {
            if (objectIdentity == null)
            {
                throw new ArgumentNullException(nameof(objectIdentity));
            }

            // IndexEventRequired defaults to false. That value is returned whenever the session
            // action yields no usable result.
            IIndexingDetails retVal = new IndexingDetails();

            const string WMA_NEEDS_INDEX_EVENT = "WMNeedsIndexEvent";
            object needsIndexEvent = prinemexConnection.WMSession.PerformAction(WMA_NEEDS_INDEX_EVENT,
                (int)objectIdentity.Entity, objectIdentity.LocationComplete);
            // Only a boxed bool is accepted. Null, or any other type such as a string or int,
            // leaves the false default instead of being converted.
            if (needsIndexEvent != null && needsIndexEvent is bool)
            {
                retVal.IndexEventRequired = Convert.ToBoolean(needsIndexEvent);
            }

            return retVal;
        }
        #endregion
    }
}
