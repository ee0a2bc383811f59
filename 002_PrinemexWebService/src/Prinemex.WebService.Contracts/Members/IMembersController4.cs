/*
 * Adds a group lookup driven by a single GetGroupParameter object.
 */
namespace Prinemex.WebService.Members
{
  public interface IMembersController4 : IMembersController3
  {
    IMember GetGroup(GetGroupParameter parameter);
  }
}
