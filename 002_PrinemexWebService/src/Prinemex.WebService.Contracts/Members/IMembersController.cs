/*
 * Looks up users and groups: lists them as Id-keyed dictionaries with an optional member used as a
 * filter, or fetches one member by id or by type, name and optional domain.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace Prinemex.WebService.Members
{
  public interface IMembersController
  {
    IDictionary<long, IMember> GetUsers(IMember filter = null);

    IDictionary<long, IMember> GetGroups(IMember filter = null);

    IMember GetGroupById(long id, bool includeUsers);

    IMember GetUserById(long id);

    MemberTypes GetMemberTypeById(long userOrGroupID);

    IMember GetMember(long id);

    IMember GetMember(MemberTypes memberType, string name, string domain = null);
  }
}
