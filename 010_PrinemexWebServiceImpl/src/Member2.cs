/*
 * Adds an admin access flag to the member and folds it into equality and hashing.
 */
using System;
using System.Collections.ObjectModel;

namespace Prinemex.WebService.Members.Impl
{
    public class Member2 : Member, IMember2
    {
        public bool HasAdminAccess { get; set; }

        public Member2()
            : this(MemberTypes.None, 0, string.Empty, string.Empty)
        {
        }

        public Member2(MemberTypes memberType)
            : this(memberType, 0, string.Empty, string.Empty)
        {
        }

        public Member2(MemberTypes memberType, string name)
            : this(memberType, 0, string.Empty, name)
        {
        }

        public Member2(MemberTypes memberType, long id, string domain, string name)
            : this(memberType, id, domain, name, string.Empty)
        {
        }

        /// <summary>
        /// This does not chain to the base five-argument constructor. The base parameterless
        /// constructor runs first, then every field is assigned again and Members is replaced by a
        /// new collection.
        /// </summary>
        public Member2(MemberTypes memberType, long id, string domain, string name, string fullName)
        {
            this.MemberType = memberType;
            this.Id = id;
            this.Domain = domain;
            this.Name = name;
            this.FullName = fullName;

            this.Members = new Collection<IMember>();
        }

        #region IEquatable<Member2> Members

        public bool Equals(IMember2 other)
        {
            // A null other makes base.Equals return false, and the short-circuit keeps
            // HasAdminAccess from being read on null.
            return
                base.Equals(other) &&
                this.HasAdminAccess == other.HasAdminAccess
            ;
        }

        #endregion

        public override int GetHashCode()
        {
            // The base hash is the constant 0, so the result depends only on HasAdminAccess.
            return
                base.GetHashCode() ^
                this.HasAdminAccess.GetHashCode()
            ;
        }
    }
}
