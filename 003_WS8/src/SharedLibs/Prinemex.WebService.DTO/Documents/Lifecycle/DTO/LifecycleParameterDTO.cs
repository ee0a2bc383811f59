/*
 * Holds one set of lifecycle settings: a Start and End time, a period described by Norm, Unit, a
 * Period count and PeriodBase, and six boolean switches. Every member is Required, but as value
 * types they always hold a value, so an omitted one reads as its default.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Prinemex.WebService.Documents.Lifecycle.DTO
{
    [DataContract]
    public class LifecycleParameterDTO
    {
        #region Public Properties

        [DataMember]
        [Required]
        public DateTime Start { get; set; }

        [DataMember]
        [Required]
        public DateTime End { get; set; }

        [DataMember]
        [Required]
        public LifecyclePeriodNorms Norm { get; set; }

        [DataMember]
        [Required]
        public LifecyclePeriodUnits Unit { get; set; }

        [DataMember]
        [Required]
        public int Period { get; set; }

        [DataMember]
        [Required]
        public LifecyclePeriodBases PeriodBase { get; set; }

        /// <summary>
        /// This and the five flags after it are independent booleans; nothing here ties one to
        /// another or to the period fields.
        /// </summary>
        [DataMember]
        [Required]
        public bool IsLifeCycleRuleChanged { get; set; }

        [DataMember]
        [Required]
        public bool IsManualChanged { get; set; }

        [DataMember]
        [Required]
        public bool IsManualEdit { get; set; }

        [DataMember]
        [Required]
        public bool IsManualMove { get; set; }

        [DataMember]
        [Required]
        public bool IsNoAutoMove { get; set; }

        [DataMember]
        [Required]
        public bool IsNoSelfContained { get; set; }

        #endregion
    }
}
