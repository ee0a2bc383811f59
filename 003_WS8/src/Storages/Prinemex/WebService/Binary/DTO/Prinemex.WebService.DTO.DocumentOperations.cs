/*
 * Request and response contracts for moving document content. Upload and download requests both
 * name the item with a required identity plus optional flags. The download response adds the
 * content length and a stream to the item envelope, and the upload response reuses the document
 * envelope unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Documents.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Binary.DTO
{
    [DataContract]
    public class UploadDocumentResponseContainerDTO : DocumentResponseContainerDTO
    {
    }

    [DataContract]
    public class DownloadDocumentResponseContainerDTO : ItemResponseContainerDTO
    {
        /// <summary>
        /// Carried next to the stream so the receiver can size the content without reading it.
        /// </summary>
        [DataMember]
        [Required]
        public long ContentLength { get; set; }

        [DataMember]
        [Required]
        public Stream Stream { get; set; }
    }

    [DataContract]
    public class DownloadDocumentDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        /// <summary>
        /// Optional, so an unset value is the enum's zero value.
        /// </summary>
        [DataMember]
        public DownloadFlags Flags { get; set; }
    }

    [DataContract]
    public class UploadDocumentDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        [DataMember]
        public UploadFlags Flags { get; set; }

        [DataMember]
        public Stream Stream { get; set; }
    }
}
