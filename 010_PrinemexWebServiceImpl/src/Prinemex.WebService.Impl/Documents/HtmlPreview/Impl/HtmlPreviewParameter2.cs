using Prinemex.WebService.Objects;
using Unity;
using System.Runtime.Serialization;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Documents.HtmlPreview.Impl
{
    /// <summary>
    /// Represents the serializable parameter for the HTML preview operation.
    /// </summary>
    [DataContract]
    public class HtmlPreviewParameter2 : HtmlPreviewParameter, IHtmlPreviewParameter2
    {
        /// <summary>
        /// Gets or sets a value indicating whether HTML preview documents are created synchronously.
        /// </summary>
        [DataMember]
        public bool SynchronousCreation { get; set; }
    }
}
