using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Sorting.Impl;

namespace Prinemex.WebService.Search.Impl
{
    /// <summary>
    /// This class is used to create and configure search operations.
    /// </summary>
    [DataContract]
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Justification = "Should not be merged with another namespace.")]
    public class SearchParameters : ISearchParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchParameters"/> class.
        /// </summary>
        public SearchParameters()
        {
            // Both collections start empty so callers can add to them without null checks.
            // DataContractSerializer does not run constructors, though, so a deserialized instance
            // may still carry null here if the member was absent.
            Values = new Collection<string>();
            // Sorting, unlike these two collections, gets no default and stays null until it is
            // set. Mode, Entity and AttributeFlags keep their enum default values.
            Conditions = new Collection<ISearchCondition>();
        }

        #region public SearchMode Mode
        /// <summary>
        /// Gets or sets the search mode.
        /// </summary>
        /// <value><see cref="SearchMode"/></value>
        [DataMember]
        public SearchMode Mode { get; set; }
        #endregion

        #region public Entity Entity
        /// <summary>
        /// Gets or sets a value that indicates the kind of search to execute.
        /// </summary>
        [DataMember]
        public Entity Entity { get; set; }
        #endregion

        #region public Collection<ISearchCondition> Conditions
        /// <summary>
        /// Gets or sets the conditions.
        /// </summary>
        /// <value>The search conditions for a search.</value>
        [DataMember]
        public Collection<ISearchCondition> Conditions { get; set; }
        #endregion

        #region public ISortCondition Sorting
        /// <summary>
        /// Gets or sets the sorting.
        /// </summary>
        /// <value>The sorting condition for the search result.</value>
        [DataMember]
        public ISortCondition Sorting { get; set; }
        #endregion

        #region public WSAttributeFlags AttributeFlags
        /// <summary>
        /// Gets or sets the attribute flags.
        /// </summary>
        /// <value>The attribute flags.</value>
        [DataMember]
        public WSAttributeFlags AttributeFlags { get; set; }
        #endregion

        #region public Collection<string> Values
        /// <summary>
        /// Gets or sets the output values.
        /// </summary>
        /// <value>The search result values.</value>
        [DataMember]
        public Collection<string> Values { get; set; }
        #endregion
    }
}
