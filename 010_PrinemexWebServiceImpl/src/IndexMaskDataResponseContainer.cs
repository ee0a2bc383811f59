/*
 * Response container that returns an index mask as its tab pages. The constructor creates an empty
 * collection, so a response with no pages holds an empty collection rather than null.
 */
using System.Runtime.Serialization;

using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    [DataContract]
    public class IndexMaskDataResponseContainer : ResponseContainer, IIndexMaskDataResponseContainer
    {
        [DataMember]
        public System.Collections.ObjectModel.Collection<IIndexMaskTabPage> TabPages { get; set; }

        public IndexMaskDataResponseContainer()
        {
            this.TabPages = new System.Collections.ObjectModel.Collection<IIndexMaskTabPage>();
        }
    }
}
