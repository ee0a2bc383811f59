/*
 * Response holding a document's history entries plus whether new entries may be added.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Documents.Impl
{
    public class HistoryResponseContainer : ItemResponseContainer, IHistoryResponseContainer
    {
        #region IHistoryResponseContainer

        public Collection<IHistoryItem> History { get; set; }

        public bool CanAddNewEntries { get; set; }

        #endregion

        #region Constructor

        public HistoryResponseContainer()
        {
            // Starts History as an empty collection so callers can add entries without a null
            // check.
            History = new Collection<IHistoryItem>();
        }
        #endregion
    }
}
