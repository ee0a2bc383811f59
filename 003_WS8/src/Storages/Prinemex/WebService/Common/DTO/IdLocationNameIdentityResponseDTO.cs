using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Accessors.DTO;

namespace Prinemex.WebService.Common.DTO
{
    /// <summary>
    /// Identity of an item in a response, extended by its complete location
    /// </summary>
    [DataContract]
    public class IdLocationNameIdentityResponseDTO : IdLocationNameIdentityDTO
    {
        /// <summary>
        /// The complete path implicitely containing the storage root and name members
        /// </summary>
        [DataMember]
        public String LocationComplete { get {
                // Example: Location "\docs" and Name "a.pdf" give "\docs\a.pdf". Location "\docs\"
                // gives the same result.
                if (!String.IsNullOrEmpty(Location))
                {
                    if (String.IsNullOrEmpty(Name)) {
                        // Only the root "\" is returned without a name. Any other location without
                        // a name falls through to an empty string.
                        if (Location.Equals(@"\")) return Location;
                    }
                    if (!String.IsNullOrEmpty(Name)) return Location.EndsWith(@"\") ? Location + Name : Location + @"\" + Name;
                }
                return String.Empty;
            }
            // Incoming values are dropped, so the computed path is never overwritten on
            // deserialization.
            set {
                // Nothing
            }
        }
    }
}
