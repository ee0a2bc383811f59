/*
 * Serializable link to a script by its ID, with a flag for each of the blur, change, click and
 * focus events.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    [DataContract()]
    public class IndexMaskScriptTrigger : IIndexMaskScriptTrigger
    {
        [DataMember()]
        public string ScriptID { get; set; }

        [DataMember()]
        public bool OnBlur { get; set; }

        [DataMember()]
        public bool OnChange { get; set; }

        [DataMember()]
        public bool OnClick { get; set; }

        [DataMember()]
        public bool OnFocus { get; set; }
    }
}
