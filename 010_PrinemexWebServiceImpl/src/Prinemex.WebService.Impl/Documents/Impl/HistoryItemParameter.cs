/*
 * Serializable request to add a history comment to the given item.
 */
using System.Runtime.Serialization;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract]
    public class HistoryItemParameter : IHistoryItemParameter
    {
        #region IHistoryParameter

        [DataMember]
        public IWSObjectIdentity Item { get; set; }

        [DataMember]
        public string HistoryComment { get; set; }

        #endregion
    }
}
