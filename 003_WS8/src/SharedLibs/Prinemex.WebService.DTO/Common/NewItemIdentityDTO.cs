/*
 * Adds no members: a Name and Location identity without an Id.
 */
#region

using System.Runtime.Serialization;

#endregion

namespace Prinemex.WebService.Common.DTO
{
    [DataContract]
    public class NewItemIdentityDTO : LocationNameIdentityDTO
    {
    }
}
