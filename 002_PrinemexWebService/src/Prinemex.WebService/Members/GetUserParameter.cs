using System;
using System.ServiceModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Members;

namespace Prinemex.WebService.Members
{
    /// <summary>
    /// detailed request parameters of user
    /// </summary>
    public class GetUserParameter
    {
        /// <summary>
        /// prinemex user identifier
        /// </summary>     
        public Int64 Id { get; set; }

        /// <summary>
        /// domain of user
        /// </summary>        
        public String Domain { get; set; }

        /// <summary>
        /// name of user
        /// </summary>        
        public String Name { get; set; }

        /// <summary>
        /// optional user request flags
        /// </summary>        
        public UserDetailFlags Flags { get; set; }
    }
}
