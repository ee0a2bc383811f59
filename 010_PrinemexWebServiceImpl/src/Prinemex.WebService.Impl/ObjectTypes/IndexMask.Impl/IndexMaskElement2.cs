/*
 * Serializable mask element extended with a view info id and raw style and extended style values.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    [DataContract()]
    public class IndexMaskElement2 : IndexMaskElement, IIndexMaskElement2
    {
        [DataMember()]
        public long ViewInfoId { get; set; }

        [DataMember()]
        public int RawStyle { get; set; }

        [DataMember()]
        public int RawExStyle { get; set; }
    }
}
