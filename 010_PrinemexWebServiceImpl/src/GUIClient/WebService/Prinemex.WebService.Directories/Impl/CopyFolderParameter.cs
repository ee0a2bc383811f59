/*
 * Holds the request data for copying a directory: the identity of the item to copy, the identity
 * of the target, copy flags and the level of response detail. Because the class is a DataContract,
 * only the four DataMember properties are sent over the wire.
 */
using System;
using System.Runtime.Serialization;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Directories.Impl
{
    [DataContract()]
    public class CopyDirectoryParameter : ICopyDirectoryParameter
    {
        #region ICopyDirectoryParameter Members

        [DataMember]
        public Prinemex.WebService.Objects.IWSObjectIdentity Item
        {
            get;
            set;
        }
        [DataMember]
        public Prinemex.WebService.Objects.IWSObjectIdentity Target
        {
            get;
            set;
        }
        /// <summary>
        /// No initializer, so an unset Flags is the zero value of CopyDirectoryFlags, both after
        /// construction and when a message leaves it out.
        /// </summary>
        [DataMember]
        public CopyDirectoryFlags Flags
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

        #endregion ICopyDirectoryParameter Members

    }
}
