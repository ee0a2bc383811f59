using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Objects.Impl
{
    /// <summary>
    /// 
    /// </summary>
    [DataContract()]
    public class CreationParameter : Common.ICreationParameter
    {
        /// <summary>
        /// 
        /// </summary>
        public CreationParameter()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public IWSObjectIdentity Item { get; set; }

        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public ResponseDetailsType ResponseDetails { get; set; }

        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public IWSObjectIdentity ObjectType { get; set; }

        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public Collection<IWSAttribute> Attributes { get; set; }
    }
}
