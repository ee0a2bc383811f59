/*
 * Response envelope for archive content carried as Base64 text rather than as a stream.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Documents.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Binary.DTO
{
    [DataContract]
    public class ZipResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        new public string Base64String { get; set; }
    }

    internal class NamespaceDoc
    {
    }
}
