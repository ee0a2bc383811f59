/*
 * Represents a user or group by id, domain, name and full name, and keeps nested members in its
 * own collection. Two members are equal when this instance has a nonzero id matching the other's.
 * Otherwise they are equal when type, domain and name match ignoring case. Cloning is a shallow
 * member copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Prinemex.WebService.Connection;

namespace Prinemex.WebService.Members.Impl
{
    /// <summary>
    /// This is the user or group implementation.
    /// </summary>
    public class Member : IMember, ICloneable, IEquatable<IMember>
    {
        public MemberTypes MemberType { get; set; }

        public long Id { get; set; }

        public string Domain { get; set; }

        public string FullName { get; set; }

        public string Name { get; set; }

        public ICollection<IMember> Members { get; set; }

        /// <summary>
        /// Each shorter constructor chains to the five-argument one, filling in id 0 and empty
        /// strings, so the Members collection is always created.
        /// </summary>
        public Member()
            : this(MemberTypes.None, 0, string.Empty, string.Empty)
        {
        }

        public Member(MemberTypes memberType)
            : this(memberType, 0, string.Empty, string.Empty)
        {
        }

        public Member(MemberTypes memberType, string name)
            : this(memberType, 0, string.Empty, name)
        {
        }

        public Member(MemberTypes memberType, long id, string domain, string name)
            : this(memberType, id, domain, name, string.Empty)
        {
        }

        public Member(MemberTypes memberType, long id, string domain, string name, string fullName)
        {
            this.MemberType = memberType;
            this.Id = id;
            this.Domain = domain;
            this.Name = name;
            this.FullName = fullName;

            this.Members = new Collection<IMember>();
        }

        #region IEquatable<IMember> Members

        /// <summary>
        /// Determines if the members are equal by comparing their id, name and domain.
        /// </summary>
        /// <param name="other">The object to compare.</param>
        /// <returns><b>True</b> or <b>false</b></returns>
        public bool Equals(IMember other)
        {
            if ((object)other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Id 0 is skipped here. Differing ids do not return false but fall through to the name
            // check, so id 5 and id 9 with the same type, domain and name are equal.
            if (this.Id != 0 && this.Id == other.Id)
            {
                return true;
            }

            // Null domains and names are read as empty strings, so a null domain equals an empty
            // one.
            var thisDomain = this.Domain == null ? string.Empty : this.Domain;
            var otherDomain = other.Domain ?? string.Empty;
            var thisName = this.Name == null ? string.Empty : this.Name;
            var otherName = other.Name ?? string.Empty;

            // Example: with no id match, type Group, domain "CORP", name "Admins" equals type
            // Group, domain "corp", name "ADMINS".
            return
                this.MemberType == other.MemberType &&
                thisDomain.Equals(otherDomain, StringComparison.InvariantCultureIgnoreCase) &&
                thisName.Equals(otherName, StringComparison.InvariantCultureIgnoreCase)
            ;
        }

        #endregion

        public override int GetHashCode()
        {
            // Equals matches on id alone or on type, domain and name, so no field
            // can take part in the hash without breaking hashed lookups.
            return 0;
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies references, so the clone shares its Members collection with the
        /// original, and an addition to one shows in the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
