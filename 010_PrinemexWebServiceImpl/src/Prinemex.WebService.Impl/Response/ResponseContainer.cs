/*
 * Serializable response carrying one error and a list of per-item containers, with HasErrors
 * derived from both.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Prinemex.WebService.Errors;

namespace Prinemex.WebService.Response.Impl
{
    /// <summary>
    /// 
    /// </summary>
    [DataContract()]
    public class ResponseContainer : IResponseContainer
    {
        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public IError Error { get; set; }

        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public IList<IItemResponseContainer> Errors { get; set; }
 
        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public bool HasErrors
        {
            get
            {
                // True if Error is set or Errors has at least one entry, so a null or empty list
                // with no Error gives false.
                return (Error != null)
                       || (Errors != null) && (Errors.Count>0);
            }
            // Assigned values are discarded, so HasErrors always reflects Error and Errors.
            set { }
        }

    }
}
