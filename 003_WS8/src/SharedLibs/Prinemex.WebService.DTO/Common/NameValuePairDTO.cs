/*
 * Carries one named value. Name is Required, while Value is an untyped object that has no Required
 * mark and may be null.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace Prinemex.WebService.Common.DTO
{
    [DataContract]
    public class NameValuePairDTO
    {
        #region Public Properties

        [DataMember]
        [Required]
        public string Name { get; set; }

        [DataMember]
        public object Value { get; set; }

        #endregion
    }
}
