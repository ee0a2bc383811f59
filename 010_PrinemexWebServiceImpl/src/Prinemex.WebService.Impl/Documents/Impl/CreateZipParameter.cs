/*
 * Serializable request to pack the listed items into one zip under the given file name, with an
 * IgnoreErrors switch.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.Binary;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract]
    public class CreateZipParameter : ICreateZipParameter
    {
        [DataMember]
        public bool IgnoreErrors { get; set; }

        [DataMember]
        public string Filename { get; set; }

        /// <summary>
        /// No constructor sets this, so it stays null unless assigned.
        /// </summary>
        [DataMember]
        public Collection<IWSObjectIdentity> Items { get; set; }
    }
}
