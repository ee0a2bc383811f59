using System.Runtime.Serialization;
using Prinemex.WebService.Indexing;

namespace Prinemex.WebService.Response.Impl
{
    /// <summary>
    ///
    /// </summary>
    [DataContract()]
    public class ItemResponseContainer2 : ItemResponseContainer, IItemResponseContainer2
    {
        /// <summary>
        /// 
        /// </summary>
        public ItemResponseContainer2()
            : base()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public IIndexingDetails IndexingDetails { get; set; }
    }
}
