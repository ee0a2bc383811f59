/*
 * Adds lookups of the all-users group, of groups by id or name with optional cache bypass, and of
 * a group's users and subgroups. The id and name lookups build a GetGroupParameter for the
 * inherited GetGroup. Member listing reads the group object through the session of
 * RequestContext.Current and merges users and subgroups into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Extensions;
using PRINEMEXLib;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.Members.Impl
{
    public class MembersController3 : MembersController2, IMembersController3
    {
        #region Constructor

        public MembersController3(ILogging logger)
            : base(logger)
        { }

        #endregion

        #region IMembersController3 Members

        public IMember GetPrinemexAllUsersGroup()
        {
            var groups = this.GetGroups(null);

            if (groups == null)
            {
                return null;
            }

            // A null group dictionary gives null. Groups that are not IMember3 are skipped because
            // only that version carries the flag. With several flagged groups, dictionary
            // enumeration order decides, and none gives null.
            return groups.Values.OfType<IMember3>().FirstOrDefault(group => group.IsPrinemexAllUsersGroup);
        }

        public IMember GetGroupById(long id, bool includeUsers, bool bypassCache = false)
        {
            // The cache is used by default here. Pass bypassCache as true to read fresh data.
            var flags = includeUsers ? GroupFlags.IncludeMembers : GroupFlags.None;

            var parameter = new GetGroupParameter()
            {
                 BypassCache = bypassCache,
                 Flags = flags,
                 Id = id,
                 IncludeMembers = includeUsers
            };

            return this.GetGroup(parameter);
        }

        /// <summary>
        /// C# drops inherited overloads when one declared here applies. Calls through this type
        /// with three or four arguments therefore land here and use the cache unless bypassCache is
        /// set.
        /// </summary>
        public IMember GetGroupByName(string domain, string name, bool includeMembers, MemberTypes includedMembersType = MemberTypes.None, bool bypassCache = false)
        {
            var flags = includeMembers ? GroupFlags.IncludeMembers : GroupFlags.None;

            var parameter = new GetGroupParameter()
            {
                BypassCache = bypassCache,
                Flags = flags,
                IncludeMembers = includeMembers,
                IncludedMembersType = includedMembersType,
                Domain = domain,
                Name = name
            };

            return this.GetGroup(parameter);
        }

        public IEnumerable<IMember> GetGroupMembers(IMember group, MemberTypes memberType = MemberTypes.None)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }

            IWMObject7 wmGroup = null;
            // Here the connection comes from RequestContext.Current, not from
            // PrinemexConnectionManager as in the base controller.
            IPrinemexConnection connection = RequestContext.Current.RequestConnection;

            if (connection == null)
            {
                throw new SessionException("The prinemex connection is null.");
            }
            if (connection.WMSession == null)
            {
                throw new SessionException("The prinemex session is null.");
            }

            // A positive id is used first, then the name. A group with neither ends in the
            // not-found exception.
            if (group.Id > 0)
            {
                wmGroup = connection.WMSession.GetWMObjectByIdEx64(WMEntity.WMEntUserGroup, group.Id) as IWMObject7;
            }
            else if (!string.IsNullOrEmpty(group.Name))
            {
                string groupName = group.Name;
                if (!string.IsNullOrEmpty(group.Domain))
                {
                    // Example: domain "CORP" and name "Sales" give "CORP\Sales". Without a domain
                    // the bare name is used.
                    groupName = string.Format("{0}\\{1}", group.Domain, groupName);
                }
                wmGroup = connection.WMSession.GetWMObjectByName(WMEntity.WMEntUserGroup, groupName) as IWMObject7;
            }
            if (wmGroup == null)
            {
                throw new Exception("The group could not be found: " + group.ToString());
            }

            var members = new List<IMember>();
            // Users are added when memberType has the User flag and groups when it has the Group
            // flag, users first. A null extraction adds nothing.
            if (memberType.HasFlag(MemberTypes.User))
            {
                IEnumerable<IMember> users = this.ExtractUsersFromGroup(wmGroup);
                if (users != null)
                {
                    members.AddRange(users);
                }
            }
            if (memberType.HasFlag(MemberTypes.Group))
            {
                IEnumerable<IMember> groups = this.ExtractGroupsFromGroup(wmGroup);
                if (groups != null)
                {
                    members.AddRange(groups);
                }
            }

            return members;
        }

        #endregion
    }
}
