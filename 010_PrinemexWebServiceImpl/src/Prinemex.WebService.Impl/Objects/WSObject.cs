/*
 * Data contract for a web service object that extends an object identity with an attribute
 * collection, an object type and a parent object identity. Each shorter constructor forwards to
 * the two-argument one, supplying an empty attribute collection or a new WSObjectIdentity for
 * whichever argument is missing. Unity uses the parameterless constructor when it resolves this
 * type.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Unity;
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.Objects.Impl
{
    /// <summary>
    /// 
    /// </summary>
    [DataContract()]
    public class WSObject : WSObjectIdentity, IWSObject
    {
        /// <summary>
        /// 
        /// </summary>
        [InjectionConstructor()]
        public WSObject()
            : this(new Collection<IWSAttribute>(),  new WSObjectIdentity ())
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="attributes"></param>
        public WSObject(Collection<IWSAttribute> attributes)
            : this(attributes, new WSObjectIdentity())
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="objectIdentity"></param>
        public WSObject(IWSObjectIdentity objectIdentity)
            : this(new Collection<IWSAttribute>(),  objectIdentity)
        {        
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="inAttributes"></param>
        /// <param name="objectIdentity"></param>
        public WSObject(Collection<IWSAttribute> inAttributes,  IWSObjectIdentity objectIdentity)
        {
            // A null identity is skipped, so Entity, Id, Location and Name keep whatever the base
            // constructor gave them.
            if (objectIdentity != null)
            {
                Entity = objectIdentity.Entity;
                Id = objectIdentity.Id;
                Location = objectIdentity.Location;
                Name = objectIdentity.Name;

            }

            // The caller's collection reference is stored as is, so a null argument leaves
            // Attributes null and later changes by the caller show up here.
            Attributes = inAttributes;
        }

        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public Collection<IWSAttribute> Attributes { get; set; }
         
        /// <summary>
        /// The ObjectType of this WSObject
        /// </summary>
        [DataMember()]
        public IWSObjectIdentity ObjectType{get; set; }

        /// <summary>
        /// 
        /// </summary>
        [DataMember()]
        public IWSObjectIdentity ParentPrinemexObject { get; set; }
    }
}
