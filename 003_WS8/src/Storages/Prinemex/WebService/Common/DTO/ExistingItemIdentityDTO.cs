using System.Runtime.Serialization;

using Prinemex.WebService.Accessors.Exceptions;
using Prinemex.WebService.Accessors;
using Prinemex.WebService.Accessors.Rules;
using Prinemex.WebService.Accessors.DTO;

namespace Prinemex.WebService.Common.DTO
{
    /// <summary>
    /// The item exists and can be read.
    /// </summary>
    [DataContract]
    public class ExistingItemIdentityDTO : IdLocationNameIdentityDTO
    {
    }
}
