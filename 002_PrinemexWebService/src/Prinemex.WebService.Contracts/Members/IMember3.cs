/*
 * Adds flags for indirect membership and for marking the all-users group or main user.
 */
namespace Prinemex.WebService.Members
{
	public interface IMember3 : IMember2
  {
    bool IsIndirectMember { get; set; }

    bool IsPrinemexAllUsersGroup { get; set; }
    bool IsPrinemexMainUser { get; set; }
	}
}
