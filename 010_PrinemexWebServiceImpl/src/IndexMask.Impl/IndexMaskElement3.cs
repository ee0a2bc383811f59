/*
 * Extends the second element version with a serialized autofill behavior setting.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    [DataContract()]
    public class IndexMaskElement3 : IndexMaskElement2, IIndexMaskElement3
    {
        [DataMember()]
        public EAutofillBehaviors AutofillBehavior { get; set; }
    }
}
