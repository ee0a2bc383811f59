/*
 * Adds an indirect-membership flag and two special-account flags, of which only the indirect flag
 * takes part in equality and hashing.
 */
using System;
using System.Collections.ObjectModel;

namespace Prinemex.WebService.Members.Impl
{
    public class Member3 : Member2, IMember3
    {
        public bool IsIndirectMember { get; set; }

        public bool IsPrinemexAllUsersGroup { get; set; }

        public bool IsPrinemexMainUser { get; set; }

        public Member3()
            : this(MemberTypes.None, 0, string.Empty, string.Empty)
        {
        }

        public Member3(MemberTypes memberType)
            : this(memberType, 0, string.Empty, string.Empty)
        {
        }

        public Member3(MemberTypes memberType, string name)
            : this(memberType, 0, string.Empty, name)
        {
        }

        public Member3(MemberTypes memberType, long id, string domain, string name)
            : this(memberType, id, domain, name, string.Empty)
        {
        }

        /// <summary>
        /// Like the other member constructors, this assigns every field after the base
        /// parameterless constructor has already done so, replacing Members with a fresh
        /// collection.
        /// </summary>
        public Member3(MemberTypes memberType, long id, string domain, string name, string fullName)
        {
            this.MemberType = memberType;
            this.Id = id;
            this.Domain = domain;
            this.Name = name;
            this.FullName = fullName;

            this.Members = new Collection<IMember>();
        }

        #region IEquatable<IMember3> Members

        public bool Equals(IMember3 other)
        {
            // The inherited comparison runs first. The all-users and main-user flags are never
            // compared, so members that differ only in those flags are equal.
            return
                base.Equals(other) &&
                this.IsIndirectMember == other.IsIndirectMember
            ;
        }

        #endregion

        public override int GetHashCode()
        {
            // XOR folds the indirect flag into the inherited hash. Every level above the zero base
            // adds only a boolean, so few distinct hash values arise.
            return
                base.GetHashCode() ^
                this.IsIndirectMember.GetHashCode()
            ;
        }
    }
}
