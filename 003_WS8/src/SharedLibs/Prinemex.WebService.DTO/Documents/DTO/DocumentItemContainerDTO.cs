/*
 * Adds no members; only its contract name differs from ItemContainerDTO.
 */
#region

using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class DocumentItemContainerDTO : ItemContainerDTO
    {
    }
}
