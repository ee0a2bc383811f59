/*
 * Data contract carrying the paging request for a stored asynchronous search.
 * SearchController.GetResult looks up SearchId, passes Amount and Offset to the cached container,
 * and disposes the stored search afterwards when DisposeResult is set.
 */
using System;
using System.Runtime.Serialization;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Search.Impl
{
    [DataContract]
    public class ResultParameters : IResultParameters
    {
        public ResultParameters()
        {

        }

        [DataMember]
        public Guid SearchId
        {
            get; set;
        }

        [DataMember]
        public int Amount
        {
            get; set;
        }

        [DataMember]
        public int Offset
        {
            get; set;
        }

        [DataMember]
        public bool DisposeResult
        {
            get; set;
        }
    }
}
