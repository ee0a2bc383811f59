using System.Runtime.Serialization;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// A parameter that names one prinemex object (document, directory, object type, ...).
    /// The base of the parameters whose call works on one object.
    /// </summary>
    [DataContract()]
    public class ItemParameter : IItemParameter
    {
        /// <summary>
        /// The object the call works on.
        /// </summary>
        [DataMember()]
        public IWSObjectIdentity Item { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format("Item: {0}", this.Item);
        }
    }
}
