/*
 * It has no [Flags] attribute, yet AllMembers (6) equals AllUsers | AllGroups (2 | 4), so bitwise
 * tests still work.
 */
namespace Prinemex.WebService.Rights
{
    public enum RightsFlags
    {
        NoRights = 0,
        RequestingUser = 1,
        AllUsers = 2,
        AllGroups = 4,
        AllMembers = 6,

        Default = RequestingUser
    }
}
