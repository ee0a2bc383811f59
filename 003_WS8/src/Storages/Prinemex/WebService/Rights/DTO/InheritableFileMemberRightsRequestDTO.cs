using System.Runtime.Serialization;

namespace Prinemex.WebService.Rights.DTO
{
    /// <summary>
    /// Returns the granted rights of a file member
    /// </summary>
    [DataContract]
    public class InheritableFileMemberRightsRequestDTO: FileMemberRightsRequestDTO
    {
    }
}
