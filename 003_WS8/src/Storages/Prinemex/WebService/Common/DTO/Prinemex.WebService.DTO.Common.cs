/*
 * Entity kinds shared by other contracts. BaseEntityDTO uses implicit numbering from fixed
 * anchors: DocumentAndMap = 0, Document = 1, Folder = 2, then Node = 50 and Leaf = 51 after
 * NodeLeaf = 49.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Prinemex.WebService.Common.DTO
{
    [DataContract]
    public enum BaseEntityDTO
    {
        [EnumMember]
        DocumentAndMap,
        [EnumMember]
        Document,
        [EnumMember]
        Folder,
        [EnumMember]
        CustomData = 35,
        [EnumMember]
        Event = 38,
        [EnumMember]
        NodeLeaf = 49,
        [EnumMember]
        Node,
        [EnumMember]
        Leaf,
        /// <summary>
        /// Alias with value 1; it has no EnumMember attribute, so on the wire it appears as
        /// Document.
        /// </summary>
        File = Document
    }

    [DataContract]
    public enum ItemEntityDTO
    {
        [EnumMember]
        DocumentAndMap,
        [EnumMember]
        Document,
        [EnumMember]
        Folder
    }
}
