/*
 * Requests an HTML preview of the document in Item, together with rendering options: graphic type,
 * font DPI, JPEG quality, resolution, page count and synchronous creation. Three path and prefix
 * properties lie outside the data contract.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.Documents.HtmlPreview.DTO
{
    [DataContract]
    public class HtmlPreviewDTO
    {
        #region FIELDS

        /// <summary>
        /// These backing fields give a constructed instance the default graphic type, 96 DPI,
        /// quality 85 and one page. Whether a deserialized instance keeps these values depends on
        /// whether the deserializer runs the constructor. Resolution has no default and may be
        /// null.
        /// </summary>
        private GraphicType _graphicType = GraphicType.@default;
        private int _fontDpi = 96;
        private int _jpegQuality = 85;
        private int _numberOfPages = 1;

        #endregion FIELDS

        #region PROPERTIES

        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        [DataMember]
        public GraphicType GraphicType
        {
            get { return _graphicType; }
            set { _graphicType = value; }
        }

        [DataMember]
        public int FontDpi
        {
            get { return _fontDpi; }
            set { _fontDpi = value; }
        }

        [DataMember]
        public int JpegQuality
        {
            get { return _jpegQuality; }
            set { _jpegQuality = value; }
        }

        [DataMember]
        public ResolutionDTO Resolution { get; set; }

        [DataMember]
        public int NumberOfPages
        {
            get { return _numberOfPages; }
            set { _numberOfPages = value; }
        }

        [DataMember]
        public bool SynchronousCreation { get; set; }

        /// <summary>
        /// This property and the next two lack DataMember, so they are not serialized and hold only
        /// values set in process.
        /// </summary>
        public string AbsoluteCacheDir { get; set; }

        public string AbsoluteTemplatePath { get; set; }

        public string HttpUrlPrefix { get; set; }

        #endregion PROPERTIES
    }
}
