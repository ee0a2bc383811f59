using System.Runtime.Serialization;
using Prinemex.WebService.Common;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Objects.Impl
{
    /// <summary>
    /// 
    /// </summary>
    [DataContract()]
    public class MoveObjectParameter : IMoveParameter
    {
        /// <summary>
        /// 
        /// </summary>
        public MoveObjectParameter()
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
        public IWSObjectIdentity Target { get; set; }

        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public ResponseDetailsType ResponseDetails { get; set; }

    }
}
