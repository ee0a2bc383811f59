using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.ChoiceLists.Impl
{
    /// <summary>
    /// The response holding the choice lists.
    /// </summary>
    [DataContract]
    public class ChoiceListsResponseContainer : ResponseContainer, IChoiceListsResponseContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChoiceListsResponseContainer"/> class.
        /// </summary>
        public ChoiceListsResponseContainer()
        {
            ChoiceLists = new ReadOnlyCollection<IChoiceList>(new IChoiceList[0]);
        }

        [DataMember]
        public ReadOnlyCollection<IChoiceList> ChoiceLists { get; set; }
    }
}
