/*
 * Object type identity that copies id and name from a given object identity and always sets the
 * entity to ObjectType. The parameterless form starts from a newly created identity.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.ObjectTypes.Impl
{
    [DataContract()]
    public class WSObjectTypeIdentity : Prinemex.WebService.I18N.Impl.WSObjectIdentityI18N
    {
        public WSObjectTypeIdentity()
            : this(new Prinemex.WebService.Objects.Impl.WSObjectIdentity())
        {
        }

        public WSObjectTypeIdentity(Prinemex.WebService.Objects.IWSObjectIdentity inObjectIdentity)
        {
            this.Id = inObjectIdentity.Id;
            this.Name = inObjectIdentity.Name;
            this.Entity = Prinemex.WebService.Objects.Entity.ObjectType;
        }
    }
}
