using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    /// <summary>
    /// Defines one index column object and is used in various other DTOs.
    /// </summary>
    [DataContract]
    public class IndexDTO
    {
        /// <summary>
        /// Prinemex technical name in index table to be assigned to an html input type property, e.g. name=%(column).
        /// </summary>
        [DataMember]
        [Required()]
        public String Column { get; set; }

        /// <summary>
        /// Prinemex technical systemwide unique name to be assigned to an html input type property, e.g. propertyname=xtrnwincrxtrncomid
        /// </summary>
        [DataMember]
        [Required()]
        public String GlobalName { get; set; }

        /// <summary>
        /// Prinemex technical name to be assigned to an html input type property,
        /// e.g. name=index[attributename]
        /// </summary>
        [DataMember]
        [Required()]
        public String ObjectTypeSpecificName { get; set; }

        /// <summary>
        /// Label to be shown
        /// </summary>
        [DataMember]
        [Required()]
        public String DisplayName { get; set; }


        /// <summary>
        /// Type resolved from Column
        /// </summary>
        [DataMember]
        [Required()]
        public WSValueType Type { get; set; }

        /// <summary>
        /// Subtype resolved from Column
        /// </summary>
        [DataMember]
        public WSValueType? UnderlyingType { get; set; }
        
        /// <summary>
        /// RegEx test is always on, when req is true
        /// </summary>
        [DataMember]
        [Required()]
        public Boolean IsRequired { get; set; }
        
        /// <summary>
        /// Styled readonly for every code and meta
        /// </summary>
        [DataMember]
        [Required()]
        public Boolean IsReadOnly { get; set; }
        
        /// <summary>
        /// Default value of the index
        /// </summary>
        [DataMember]
        public Object DefaultValue { get; set; }
        
        /// <summary>
        /// Vector information, if the column value type is a bool-vector.
        /// </summary>
        [DataMember]
        public VectorDetailsDTO VectorDetails { get; set; }

        /// <summary>
        /// Special reportengine and other computed column capabilities
        /// </summary>
        [DataMember]
        public TypeSpecificDetailsDTO TypeSpecificDetails { get; set; }

        /// <summary>
        /// Maximum allowed size, if column type is alpha or memo
        /// </summary>
        [DataMember]
        [Required()]
        public Int32? MaxSize { get; set; }

        /// <summary>
        /// The index value can always be modified
        /// </summary>
        [DataMember]
        public Boolean AlwaysModifiable { get; set; }
        
        /// <summary>
        /// Count of digits preceding the decimal separator.
        /// </summary>
        [DataMember]
        public Int32? PreDigits { get; set; }

        /// <summary>
        /// Count of digits succeeding the decimal separator.
        /// </summary>
        [DataMember]
        public Int32? PostDigits { get; set; }
    }
}
