/*
 * Adds a user listing driven by a GetUsersParameter object, returning Id-keyed members.
 */
using System.Collections.Generic;

namespace Prinemex.WebService.Members
{
	public interface IMembersController5 : IMembersController4
	{
		IDictionary<long, IMember> GetUsers(GetUsersParameter getUsersParameter);
	}
}
