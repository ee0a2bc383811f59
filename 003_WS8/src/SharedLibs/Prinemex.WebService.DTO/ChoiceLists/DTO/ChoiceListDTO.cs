/*
 * Describes one choice list: its numeric Id, Name, a WSValueType Type and the Items it offers.
 * Every member is serialized and marked Required.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common.DTO;

#endregion

namespace Prinemex.WebService.ChoiceLists.DTO
{
    [DataContract]
    public class ChoiceListDTO
    {
        #region Public Properties

        [DataMember]
        [Required]
        public long Id { get; set; }

        [DataMember]
        [Required]
        public string Name { get; set; }

        [DataMember]
        [Required]
        public WSValueType Type { get; set; }

        /// <summary>
        /// Entries are typed only as object, so consumers must cast each one themselves.
        /// </summary>
        [DataMember]
        [Required]
        public Collection<object> Items { get; set; }

        #endregion
    }
}
