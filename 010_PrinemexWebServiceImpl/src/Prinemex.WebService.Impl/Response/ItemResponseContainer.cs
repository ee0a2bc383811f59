/*
 * Response container for one item, built on the generic ItemResponseContainerBase and carrying the
 * returned object.
 */
using System.Runtime.Serialization;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.Response.Impl
{
    /// <summary>
    /// 
    /// </summary>
    [DataContract()]
    public class ItemResponseContainer : ItemResponseContainerBase<ItemResponseContainer>, IItemResponseContainer
    {
        /// <summary>
        /// 
        /// </summary>
        public ItemResponseContainer()
            : base()
        {
            // Item starts as an empty WSObject rather than null, so it can be read before a result
            // is filled in.
            Item = new WSObject();
        }

        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public IWSObject Item { get; set; }
    }
}
