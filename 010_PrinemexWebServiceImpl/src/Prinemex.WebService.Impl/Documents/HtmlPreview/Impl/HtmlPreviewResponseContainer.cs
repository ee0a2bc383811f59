/*
 * Response for an HTML preview request: the base item response plus the URL where the rendered
 * preview can be reached.
 */
using System.Runtime.Serialization;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Documents.HtmlPreview.Impl
{
    [DataContract]
    public class HtmlPreviewResponseContainer : ItemResponseContainer, IHtmlPreviewResponseContainer
    {
        #region Properties

        [DataMember]
        public string PreviewUrl { get; set; }

        public HtmlPreviewResponseContainer()
        {

        }

        #endregion
    }
}
