/*
 * Adds lookups for the all-users group and the main user, a main-user check by id, a group-members
 * query filtered by member type, and GetGroupById and GetGroupByName overloads whose bypassCache
 * flag defaults to false.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace Prinemex.WebService.Members
{
  public interface IMembersController3 : IMembersController2
	{
		IMember GetPrinemexAllUsersGroup();

		IMember GetMainUser();

		bool IsMainUser(long userId);

		IMember GetGroupById(long id, bool includeUsers, bool bypassCache = false);

		IMember GetGroupByName(string domain, string name, bool includeMembers,
      MemberTypes includedMembersType = MemberTypes.Undefined, bool bypassCache = false);

		IEnumerable<IMember> GetGroupMembers(IMember group, MemberTypes memberType = MemberTypes.Undefined);
	}
}
