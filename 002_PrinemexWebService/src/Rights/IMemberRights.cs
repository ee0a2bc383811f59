/*
 * Pairs a member with a rights value that can be turned into WSAccessRights or raw integer flags,
 * and checked for validity.
 */
using Prinemex.WebService.Members;

namespace Prinemex.WebService.Rights
{
    public interface IMemberRights
    {
        IMember Member { get; set; }

        WSAccessRights ConvertToWSAccessRights();

        int GetRightsFlags();

        bool HasValidRights();
    }
}
