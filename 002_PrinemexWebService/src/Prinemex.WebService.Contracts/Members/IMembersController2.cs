/*
 * Adds an admin check, the admin group list, the groups a member belongs to, and group lookup by
 * domain and name with optional member loading.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace Prinemex.WebService.Members
{
	public interface IMembersController2 : IMembersController
	{
		bool IsAdmin(IMember member);

		IDictionary<long, IMember> GetAdminGroups();
		
		IEnumerable<IMember> GetGroupsOfMember(IMember member);
		
		IMember GetGroupByName(string domain, string name, bool includeMembers, MemberTypes includedMembersType = MemberTypes.Undefined);
	}
}
