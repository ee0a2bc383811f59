/*
 * Extends the member contract with a settable admin-access flag.
 */
namespace Prinemex.WebService.Members
{
  public interface IMember2 : IMember
  {
    bool HasAdminAccess { get; set; }
  }
}
