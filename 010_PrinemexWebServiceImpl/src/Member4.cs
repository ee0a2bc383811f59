/*
 * Adds an inactive flag to the member and includes it in equality and hashing on top of the
 * inherited checks.
 */
using System;
using System.Collections.ObjectModel;

namespace Prinemex.WebService.Members.Impl
{
    public class Member4 : Member3, IMember4
    {
        public bool IsInactive { get; set; }

        public Member4()
            : this(MemberTypes.None, 0, string.Empty, string.Empty)
        {
        }

        public Member4(MemberTypes memberType)
            : this(memberType, 0, string.Empty, string.Empty)
        {
        }

        public Member4(MemberTypes memberType, string name)
            : this(memberType, 0, string.Empty, name)
        {
        }

        public Member4(MemberTypes memberType, long id, string domain, string name)
            : this(memberType, id, domain, name, string.Empty)
        {
        }

        /// <summary>
        /// Assigns all fields again after the inherited parameterless constructors have filled
        /// them, so Members ends up as the collection created here.
        /// </summary>
        public Member4(MemberTypes memberType, long id, string domain, string name, string fullName)
        {
            this.MemberType = memberType;
            this.Id = id;
            this.Domain = domain;
            this.Name = name;
            this.FullName = fullName;

            this.Members = new Collection<IMember>();
        }

        #region IEquatable<IMember4> Members

        public bool Equals(IMember4 other)
        {
            // IsInactive is compared only once the inherited checks pass, which also guards
            // against a null other.
            return
                base.Equals(other) &&
                this.IsInactive == other.IsInactive
            ;
        }

        #endregion

        public override int GetHashCode()
        {
            // XOR with the inherited hash, the same way each level adds its flag.
            return
                base.GetHashCode() ^
                this.IsInactive.GetHashCode()
            ;
        }
    }
}
