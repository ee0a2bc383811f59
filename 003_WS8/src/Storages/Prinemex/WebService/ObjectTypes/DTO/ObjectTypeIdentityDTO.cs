using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.ObjectTypes.DTO
{
    /// <summary>
    /// Base class for a fully identifiable object type using the prinemex ident.
    /// </summary>
    [DataContract]
    public class ObjectTypeIdentityDTO : IdNameIdentityDTO
    {
    }
}
