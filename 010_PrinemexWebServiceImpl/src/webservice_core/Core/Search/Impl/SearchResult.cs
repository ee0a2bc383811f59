using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

using Prinemex.WebService.Errors;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Search.Impl
{
    /// <summary>
    /// The class is used to flag prinemex objects that has been found by a search operation.
    /// </summary>
    [DataContract]
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Justification = "Should not be merged with another namespace.")]
    public class SearchResult : ISearchResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResult"/> class.
        /// </summary>
        public SearchResult()
        {
            // Result starts empty, but DataContractSerializer skips constructors, so a
            // deserialized instance can hold null instead. Count is a separate property and
            // nothing here derives it from Result, so the two values can differ.
            Result = new Collection<IWSObject>();
        }

        #region [DataMember] public virtual SearchState State
        /// <summary>
        /// Gets or sets the state of the search result.
        /// </summary>
        /// <value>a <see cref="SearchState"/> value.</value>
        [DataMember]
        public virtual SearchState State { get; set; }
        #endregion
        
        #region [DataMember] public Guid ResultId
        /// <summary>
        /// Gets or sets the result id.
        /// </summary>
        /// <value>
        /// The result id.
        /// </value>
        [DataMember]
        public Guid ResultId { get; set; }
        #endregion
        
        #region [DataMember] public IError Error
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        [DataMember]
        public IError Error { get; set; }
        #endregion

        #region [DataMember] public Collection<IWSObject> Result
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        [DataMember]
        public Collection<IWSObject> Result { get; set; }
        #endregion

        #region [DataMember] public long Count
        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        /// <value>The count.</value>
        [DataMember]
        public long Count { get; set; }
        #endregion
    }
}
