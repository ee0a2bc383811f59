using System;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Indexing.Impl
{
    /// <summary>
    /// <see cref="IndexingController" /> implements the <see cref="IIndexingController" />
    /// that allows to work with indexing.
    /// </summary>
    public class IndexingController : BaseController, IIndexingController
    {
        #region IController Members
        /// <summary>
        /// Gets the required minimum of prinemex server required for this version.
        /// </summary>
        public Version RequiredMinServerVersion
        {
            // A new Version is built on each read. The string must stay in numeric dotted form, or
            // the Version constructor throws.
            get { return new Version("6.5.0.0"); }
        }
        #endregion

        #region IIndexingController Members
        /// <summary>
        /// Gets the indexing details.
        /// </summary>
        /// <param name="parameter">The input parameters.</param>
        /// <returns>
        /// The information about indexing.
        /// </returns>
        public IIndexingDetails GetIndexingDetails(IWSObjectIdentity parameter)
        {
            // A fresh provider is built per call around the current connection. A null connection
            // makes the IndexingProvider constructor throw ArgumentNullException.
            IIndexingProvider indexingProvider = new IndexingProvider(PrinemexConnectionManager.GetPrinemexConnection());
            return indexingProvider?.GetIndexingDetails(parameter);
        }
        #endregion
    }
}
