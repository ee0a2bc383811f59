/*
 * Serializable tab page of an index mask that groups its elements with a name, title, styles and
 * script trigger. The element collection starts empty.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    [DataContract()]
    public class IndexMaskTabPage : IIndexMaskTabPage
    {
        /// <summary>
        /// Lacks a data member attribute, so the page id is not part of the data contract.
        /// </summary>
        public int Id { get; set; }

        [DataMember()]
        public System.Collections.ObjectModel.Collection<IIndexMaskElement> Elements { get; set; }

        [DataMember()]
        public IIndexMaskScriptTrigger ScriptTrigger { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public string Title { get; set; }

        [DataMember()]
        public IStyles Styles { get; set; }

        public IndexMaskTabPage()
            : base()
        {
            this.Elements = new System.Collections.ObjectModel.Collection<IIndexMaskElement>();
        }
    }
}
