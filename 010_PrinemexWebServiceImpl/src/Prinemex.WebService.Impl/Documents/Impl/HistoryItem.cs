/*
 * One serializable history entry of a document: when it was made, who made it, the action and a
 * comment.
 */
using System;
using System.Runtime.Serialization;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract]
    public class HistoryItem : IHistoryItem
    {
        #region IHistoryEntry

        [DataMember]
        public DateTime HistoryDate { get; set; }

        [DataMember]
        public string HistoryCreatorName { get; set; }

        [DataMember]
        public string HistoryAction { get; set; }

        [DataMember]
        public string HistoryComment { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the full constructor with DateTime.MinValue and empty strings, so a default
        /// entry holds no null strings.
        /// </summary>
        public HistoryItem() :
            this(DateTime.MinValue, string.Empty, string.Empty, string.Empty)
        {
        }

        public HistoryItem(DateTime entryDateTime, string creatorName, string action, string comment)
        {
            HistoryDate = entryDateTime;
            HistoryCreatorName = creatorName;
            HistoryAction = action;
            HistoryComment = comment;
        }

        #endregion
    }
}
