/*
 * Holds the inputs for an HTML preview of one document as a data-contract object: the document
 * identity, cache directory, URL prefix, template path and rendering options.
 */
using Unity;
using System.Runtime.Serialization;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.Documents.HtmlPreview.Impl
{
    [DataContract]
    public class HtmlPreviewParameter : IHtmlPreviewParameter
    {
        /// <summary>
        /// Unity builds instances through this constructor, which sets the defaults: PNG output, 96
        /// DPI, Arial, JPEG quality 85.
        /// </summary>
        [InjectionConstructor]
        public HtmlPreviewParameter()
        {
            GraphicType = GraphicType.PNG;
            FontDpi = 96;
            DefaultFont = "Arial";
            JpegQuality = 85;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the rendering defaults are set before the
        /// arguments are stored.
        /// </summary>
        public HtmlPreviewParameter(IWSObjectIdentity document, string cachePath, string httpUrlPrefix, string template)
            : this()
        {
            // The as-cast leaves Item null when the identity is not a WSObjectIdentity.
            Item = document as WSObjectIdentity;
            this.AbsoluteCacheDir = cachePath;
            this.HttpUrlPrefix = httpUrlPrefix;
            this.AbsoluteTemplatePath = template;
        }

        #region Properties
        [DataMember]
        public WSObjectIdentity Item { get; set; }

        /// <summary>
        /// Setting Item through the interface casts the same way.
        /// </summary>
        [DataMember]
        IWSObjectIdentity Prinemex.WebService.Common.IItemParameter.Item
        {
            get
            {
                return Item;
            }
            set
            {
                Item = value as WSObjectIdentity;
            }
        }

        [DataMember]
        public string AbsoluteCacheDir { get; set; }

        [DataMember]
        public string HttpUrlPrefix { get; set; }

        [DataMember]
        public string AbsoluteTemplatePath { get; set; }

        [DataMember]
        public GraphicType GraphicType { get; set; }

        [DataMember]
        public int FontDpi { get; set; }

        [DataMember]
        public string DefaultFont { get; set; }

        [DataMember]
        public int JpegQuality { get; set; }

        /// <summary>
        /// Neither constructor sets Resolution or NumberOfPages, so both keep their type defaults.
        /// </summary>
        [DataMember]
        public Resolution Resolution { get; set; }

        [DataMember]
        public int NumberOfPages { get; set; }
        #endregion
    }
}
