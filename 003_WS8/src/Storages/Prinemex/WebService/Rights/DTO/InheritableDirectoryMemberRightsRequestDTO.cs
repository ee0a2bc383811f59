using System.Runtime.Serialization;

namespace Prinemex.WebService.Rights.DTO
{
    /// <summary>
    /// Returns the granted rights of a directory member
    /// </summary>
    [DataContract]
    public class InheritableDirectoryMemberRightsRequestDTO: DirectoryMemberRightsRequestDTO
    {

    }
}
