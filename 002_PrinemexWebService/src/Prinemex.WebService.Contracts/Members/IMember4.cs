/*
 * Adds an inactive flag on top of the earlier member contract levels.
 */
namespace Prinemex.WebService.Members
{
	public interface IMember4 : IMember3
	{
		bool IsInactive { get; set; }
	}
}
