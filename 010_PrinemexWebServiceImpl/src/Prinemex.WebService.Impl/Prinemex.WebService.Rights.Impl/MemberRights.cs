/*
 * Abstract base for one member's rights. It starts with a new Member, and each subclass supplies
 * the raw flag value, the validity check and the WSAccessRights conversion.
 */
using Prinemex.WebService.Members;
using Prinemex.WebService.Members.Impl;

namespace Prinemex.WebService.Rights.Impl
{
    public abstract class MemberRights : IMemberRights
    {
        public MemberRights()
        {
            this.Member = new Member();
        }

        public IMember Member { get; set; }

        public abstract bool HasValidRights();

        public abstract int GetRightsFlags();

        public abstract WSAccessRights ConvertToWSAccessRights();
    }
}
