using System;
using System.Linq;
using System.ServiceModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Members;

namespace Prinemex.WebService.Members
{    
    /// <summary>
    /// detailed request parameters of group
    /// </summary>
    public class GetGroupParameter
    {
        /// <summary>
        /// prinemex group identifier
        /// </summary>        
        public Int64 Id { get; set; }

        /// <summary>
        /// domain of group
        /// </summary>        
        public String Domain { get; set; }

        /// <summary>
        /// name of group
        /// </summary>        
        public String Name { get; set; }

        /// <summary>
        /// include members of the groups
        /// </summary>        
        public Boolean IncludeMembers { get; set; }

        /// <summary>
        /// include only users in return, groups respectively or both groups and users 
        /// </summary>
        public MemberTypes IncludedMembersType { get; set; }

        /// <summary>
        /// optional request flags regarding the group
        /// </summary>        
        public GroupFlags Flags { get; set; }

        /// <summary>
        /// Bypass prinemex directory-server cache and read directly from `windir.ini`.
        /// Regarding UDM data this flag is ignored and the UDM-data read directly from the database.
        /// </summary>
        public Boolean BypassCache { get; set; }
    }
}
