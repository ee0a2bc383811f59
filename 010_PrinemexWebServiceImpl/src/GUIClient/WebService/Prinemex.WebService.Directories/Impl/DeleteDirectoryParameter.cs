/*
 * Holds the request data for deleting a directory: the item identity, a Recursive switch and the
 * response detail level, all serialized as DataMembers.
 */
using System.Runtime.Serialization;

using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Directories.Impl
{
    [DataContract()]
    public class DeleteDirectoryParameter : IDeleteDirectoryParameter
    {
        #region IDeleteDirectoryParameter Members
        /// <summary>
        /// Left unset, this is false, and the request carries the default value.
        /// </summary>
        [DataMember]
        public bool Recursive
        {
            get;
            set;
        }
        [DataMember]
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
        #endregion IDeleteDirectoryParameter Members
    }
}
