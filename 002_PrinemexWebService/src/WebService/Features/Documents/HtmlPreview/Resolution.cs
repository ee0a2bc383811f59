/*
 * Data-contract width and height pair, both serialized as integer data members.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Documents.HtmlPreview
{
    [DataContract]
    public class Resolution
    {
        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }
    }
}
