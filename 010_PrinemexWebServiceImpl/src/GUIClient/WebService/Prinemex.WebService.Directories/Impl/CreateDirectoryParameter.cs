/*
 * Holds the request data for creating a directory: the item identity, an object type identity,
 * attributes to set, a CreateTree switch and the response detail level. All five are DataMember
 * auto-properties with no logic.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Directories.Impl
{
    [DataContract()]
    public class CreateDirectoryParameter : ICreateDirectoryParameter
    {
        #region ICreateDirectoryParameter Members

        /// <summary>
        /// A bool with no initializer, so it is false unless the caller or the message sets it.
        /// </summary>
        [DataMember()]
        public bool CreateTree
        {
            get;
            set;
        }

        [DataMember()]
        public Prinemex.WebService.Objects.IWSObjectIdentity Item
        {
            get;
            set;
        }

        [DataMember]
        public ResponseDetailsType ResponseDetails
        {
            get;
            set;
        }

        [DataMember()]        
        public Prinemex.WebService.Objects.IWSObjectIdentity ObjectType
        {
            get;
            set;
        }

        /// <summary>
        /// No initializer, so this stays null until a caller or the serializer assigns a
        /// collection; code that reads it should allow for null.
        /// </summary>
        [DataMember()]
        public Collection<IWSAttribute> Attributes
        {
            get;
            set;
        }

        #endregion
    }
}
