/*
 * Response container that carries one localized object. The constructor fills Item with an empty
 * WSObjectI18N, so a new container starts with a non-null item.
 */
using System.Runtime.Serialization;

using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.I18N.Impl
{
    [DataContract]
    public class ItemResponseContainerI18N : ResponseContainer, IItemResponseContainerI18N
    {
        public ItemResponseContainerI18N()
        {
            Item = new WSObjectI18N();
        }

        [DataMember]
        public IWSObjectI18N Item { get; set; }
    }
}
