/*
 * Carries a document upload as a WCF message contract: the inherited item data, flags sent as a
 * message header, and the file content as a Stream in the body.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Documents.Impl
{
    [MessageContract()]
    public class UploadParameter : Prinemex.WebService.Common.Impl.ItemParameter, IUploadParameter
    {
        #region IUploadParameter members
        /// <summary>
        /// MustUnderstand makes the receiving endpoint reject the message if it does not process
        /// this header.
        /// </summary>
        [DataMember(IsRequired = true, Order = 2)]
        [MessageHeader(MustUnderstand = true)]
        public Prinemex.WebService.Documents.UploadFlags Flags
        {
            get;
            set;
        }

        /// <summary>
        /// The Stream is the body member, and Flags travels in a header.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public Stream Stream { get; set; }

        /// <summary>
        /// Formats as "Item: &lt;item text&gt;; Flags: &lt;flags text&gt;", using each value's own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Item: {0}; Flags: {1}", Item.ToString(), Flags.ToString());
        }
        #endregion IUploadParameter members
    }
}
