using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.ChoiceLists.Impl
{
    /// <summary>
    /// A choice list: the values an attribute of an object type may take.
    /// </summary>
    [DataContract]
    public class ChoiceList : IChoiceList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChoiceList"/> class.
        /// </summary>
        public ChoiceList()
        {
            Items = new Collection<object>();
        }

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public WSValueType Type { get; set; }

        [DataMember]
        public Collection<object> Items { get; set; }
    }
}
