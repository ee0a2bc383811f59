using Prinemex.WebService.Common;

namespace Prinemex.WebService.Members
{
    /// <summary>
    /// details about request users
    /// </summary>
    public class GetUsersParameter
    {
        /// <summary>
        /// optional user request flags
        /// </summary>
        public UserDetailFlags UserDetailFlags { get; set; }
    }
}
