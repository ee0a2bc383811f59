/*
 * Adds group and admin queries to the member controller. Admin groups are the inherited group
 * dictionary filtered by the admin flag. A user's groups come from the user object's Groups
 * relation. Admin status comes from the object's status flags. Methods that touch the request
 * session check it first and throw SessionException when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Extensions;
using PRINEMEXLib;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.Members.Impl
{
    public class MembersController2 : MembersController, IMembersController2
    {
        #region Constructor

        public MembersController2(ILogging logger)
            : base(logger)
        { }

        #endregion

        #region IMembersController2 Members

        public IDictionary<long, IMember> GetAdminGroups()
        {
            var groups = this.GetGroups(null);

            // A null result from the inherited group lookup is returned as null, not as an empty
            // dictionary.
            if (groups == null)
            {
                return null;
            }

            // Values that are not IMember2 are dropped because only that version carries the admin
            // flag. Keys are kept unchanged.
            return groups.Where(keyValuePair => keyValuePair.Value is IMember2 && (keyValuePair.Value as IMember2).HasAdminAccess)
                .ToDictionary(keyValuePair => keyValuePair.Key, keyValuePair => keyValuePair.Value);
        }

        public IEnumerable<IMember> GetGroupsOfMember(IMember member)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }

            // Starts empty, so a group or any other non-user member gets an empty result instead
            // of null.
            IEnumerable<IMember> groups = new Collection<IMember>();

            if (member.MemberType == MemberTypes.User)
            {
                groups = this.GetGroupsByUser(member);
            }

            return groups;
        }

        private IEnumerable<IMember> GetGroupsByUser(IMember user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            Collection<IMember> groups = new Collection<IMember>();

            // Every lookup below needs the session, so a missing connection or session fails
            // early.
            IPrinemexConnection connection = PrinemexConnectionManager.RequestConnection;
            if (connection == null || connection.WMSession == null)
            {
                throw new SessionException();
            }

            WMObject wmUser = null;
            // A positive id wins, otherwise the full name is used. A user with neither yields an
            // empty list rather than an error.
            if (user.Id > 0)
            {
                wmUser = connection.WMSession.GetWMObjectByIdEx64(WMEntity.WMEntUser, user.Id);
            }
            else if (!string.IsNullOrEmpty(user.FullName))
            {
                wmUser = connection.WMSession.GetWMObjectByName(WMEntity.WMEntUser, user.FullName);
            }
            if (wmUser != null)
            {
                IWMObjectRelation4 wmObjectRelation = null;
                // A missing relation, or one without the fourth relation interface, gives null
                // through the cast and so no groups.
                wmObjectRelation = wmUser.GetWMObjectRelationByName("Groups") as IWMObjectRelation4;
                if (wmObjectRelation != null)
                {
                    // This column order fixes the first array index below: 0 is the group id, 1
                    // the domain, 2 the group name. The second dimension counts group rows.
                    string[] value = new string[] { "dwGroupID", "szNTDomain", "szGroupName" };
                    Array arrayElements;
                    if ((arrayElements = wmObjectRelation.GetValues(value) as Array) != null)
                    {
                        int upperMemberCountBound = arrayElements.GetLength(1);
                        for (int memberCount = 0; memberCount < upperMemberCountBound; memberCount++)
                        {
                            // Each read passes a default of 0 or an empty string, which the filter
                            // below then rejects.
                            var groupId = ArrayHelper.TryGetArrayValue<long>(ref arrayElements, 0, memberCount, 0L);
                            var groupDomain = ArrayHelper.TryGetArrayValue<string>(ref arrayElements, 1, memberCount, string.Empty);
                            var groupName = ArrayHelper.TryGetArrayValue<string>(ref arrayElements, 2, memberCount, string.Empty);

                            // Rows with id 0, an empty domain or an empty name are skipped. For
                            // example, id 12 with domain "CORP" and an empty name is dropped.
                            if (groupId != 0 && !string.IsNullOrEmpty(groupDomain) && !string.IsNullOrEmpty(groupName))
                            {
                                // The parameterless constructor leaves MemberType at
                                // MemberTypes.None, so these groups carry no Group type.
                                groups.Add(new Member()
                                {
                                    Id = groupId,
                                    Domain = groupDomain,
                                    Name = groupName
                                });
                            }
                        }
                    }
                }
            }

            return groups;
        }

        public bool IsAdmin(IMember member)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }

            IPrinemexConnection connection = PrinemexConnectionManager.RequestConnection;

            if (connection == null || connection.WMSession == null)
            {
                throw new SessionException();
            }

            IMember m = member;
            // Without a positive id, the member is first resolved by type, name and domain.
            if (m.Id <= 0)
            {
                m = this.GetMember(member.MemberType, member.Name, member.Domain);
            }

            if (m == null)
            {
                throw new Exception(string.Format("The member '{0}' could not be found.", member.FullName));
            }

            bool isAdmin;

            try
            {
                WMEntity wmEntity = WMEntity.WMEntUnknown;
                if (m.MemberType == MemberTypes.User)
                {
                    wmEntity = WMEntity.WMEntUser;
                }
                else if (m.MemberType == MemberTypes.Group)
                {
                    wmEntity = WMEntity.WMEntUserGroup;
                }

                // If the object is not found or lacks IWMObject7, reading aWMObjectStatus on null
                // throws, and the catch turns that into false.
                WMObjectStatus wmObjectStatus = (WMObjectStatus)(connection.WMSession.GetWMObjectByIdEx64(wmEntity, m.Id) as IWMObject7).aWMObjectStatus;

                isAdmin = wmObjectStatus.HasFlag(WMObjectStatus.WMObjectStatusAdministrator);
            }
            catch (System.Exception)
            {
                // Any failure while reading the status counts as not admin instead of propagating.
                isAdmin = false;
            }

            return isAdmin;
        }

        public IMember GetGroupByName(string domain, string name, bool includeMembers, MemberTypes includedMembersType = MemberTypes.None)
        {
            var flags = includeMembers ? GroupFlags.IncludeMembers : GroupFlags.None;

            // This overload always bypasses the cache. Both the flag and IncludeMembers follow
            // includeMembers.
            var parameter = new GetGroupParameter()
            {
                 BypassCache = true,
                 Domain = domain,
                 Name = name,
                 Flags = flags,
                 IncludedMembersType = includedMembersType,
                 IncludeMembers = includeMembers
            };

            return this.GetGroup(parameter);
        }

        #endregion
    }
}
