/*
 * Adds serialized DownloadFlags to the item data inherited from ItemParameter, so one download
 * request carries both the item and how to fetch it.
 */
using System;
using System.Runtime.Serialization;

using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract()]
    public class DownloadParameter : ItemParameter, IDownloadParameter
    {
		#region IDownloadParameter members

        [DataMember()]
        public Prinemex.WebService.Documents.DownloadFlags Flags
        {
            get;
            set;
        }
		#endregion IDownloadParameter members
    }
}
