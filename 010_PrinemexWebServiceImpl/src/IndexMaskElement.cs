/*
 * Serializable description of one control on an index mask. It combines the index the control
 * binds to with layout, validation limits, label links, scripting and values. It only holds state,
 * and the constructor's sole work is creating the Values collection.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    [DataContract()]
    public class IndexMaskElement : IIndexMaskElement
    {
        [DataMember()]
        public string Id { get; set; }

        [DataMember()]
        public IIndex Index { get; set; }

        [DataMember()]
        public EElementTypes Type { get; set; }

        [DataMember()]
        public bool IsReadOnly { get; set; }

        [DataMember()]
        public bool IsRequired { get; set; }

        [DataMember()]
        public IIndexMaskScriptTrigger ScriptTrigger { get; set; }

        [DataMember()]
        public string Script { get; set; }

        [DataMember()]
        public float? Max { get; set; }

        [DataMember()]
        public int? MaxLength { get; set; }

        [DataMember()]
        public float? Min { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public IElementPosition Position { get; set; }

        [DataMember()]
        public IElementSize Size { get; set; }

        [DataMember()]
        public IStyles Styles { get; set; }

        [DataMember()]
        public int TabOrder { get; set; }

        /// <summary>
        /// Not marked as a data member, so data contract serialization leaves it out and a
        /// deserialized element carries the default 0.
        /// </summary>
        public int TabPageId { get; set; }

        [DataMember()]
        public string Title { get; set; }

        [DataMember()]
        public System.Collections.ObjectModel.Collection<object> Values { get; set; }

        [DataMember()]
        public Prinemex.WebService.ChoiceLists.IChoiceList ChoiceList { get; set; }

        [DataMember()]
        public string LabelFor { get; set; }

        [DataMember()]
        public string LabelRef { get; set; }

        [DataMember()]
        public bool IsHidden { get; set; }

        [DataMember()]
        public object Value { get; set; }

        /// <summary>
        /// Also has no data member attribute, so it is not part of the serialized contract.
        /// </summary>
        public bool MultiSelect { get; set; }

        public IndexMaskElement()
            : base()
        {
            // Starting with an empty collection lets callers add values without a null check.
            this.Values = new System.Collections.ObjectModel.Collection<object>();
        }
    }
}
