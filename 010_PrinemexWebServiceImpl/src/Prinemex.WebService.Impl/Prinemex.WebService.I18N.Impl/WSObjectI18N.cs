/*
 * Data-contract object with a localized identity: it adds DisplayName to WSObjectIdentity and
 * carries attributes, a type identity and a parent identity. The constructors all chain to the
 * two-argument one. That constructor copies the five identity fields from the given identity and
 * stores the attribute collection. The parameterless constructor, marked for Unity injection,
 * starts from an empty collection and a blank identity.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

using Unity;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.I18N.Impl
{
    [DataContract]
    public class WSObjectI18N : WSObjectIdentityI18N, IWSObjectI18N
    {
        #region Constructor, Destructor

        [InjectionConstructor]
        public WSObjectI18N()
            : this(new Collection<IWSAttribute>(), new WSObjectIdentityI18N())
        {
        }

        public WSObjectI18N(Collection<IWSAttribute> attributes)
            : this(attributes, new WSObjectIdentityI18N())
        {
        }

        public WSObjectI18N(IWSObjectIdentityI18N objectIdentity)
            : this(new Collection<IWSAttribute>(), objectIdentity)
        {
        }

        public WSObjectI18N(Collection<IWSAttribute> inAttributes, IWSObjectIdentityI18N objectIdentity)
        {
            // A null identity leaves the inherited fields at their defaults; only Attributes is
            // set.
            if (objectIdentity != null)
            {
                Entity = objectIdentity.Entity;
                Id = objectIdentity.Id;
                Location = objectIdentity.Location;
                Name = objectIdentity.Name;
                DisplayName = objectIdentity.DisplayName;
            }

            // The reference is stored as given, so the caller and this object share the same
            // collection.
            Attributes = inAttributes;
        }

        #endregion

        [DataMember]
        public Collection<IWSAttribute> Attributes { get; set; }

        [DataMember]
        public IWSObjectIdentityI18N ObjectType { get; set; }

        [DataMember]
        public IWSObjectIdentityI18N ParentPrinemexObject { get; set; }
    }

    [DataContract]
    public class WSObjectIdentityI18N : WSObjectIdentity, IWSObjectIdentityI18N
    {
        [DataMember]
        public string DisplayName { get; set; }
    }
}
