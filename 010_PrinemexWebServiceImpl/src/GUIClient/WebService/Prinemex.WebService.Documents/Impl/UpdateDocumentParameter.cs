/*
 * Holds the request data for updating a document: the object, a CreateNewVersion switch and the
 * response detail level, all serialized as DataMembers.
 */
using System.Runtime.Serialization;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract()]
    public class UpdateDocumentParameter : IUpdateDocumentParameter
    {
        #region IUpdateDocumentParameter Members

        [DataMember()]
        public bool CreateNewVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Typed as IWSObject, whereas the directory parameters type their Item as
        /// IWSObjectIdentity.
        /// </summary>
        [DataMember()]
        public Prinemex.WebService.Objects.IWSObject Item
        {
            get;
            set;
        }

        [DataMember()]
        public Prinemex.WebService.Response.ResponseDetailsType ResponseDetails
        {
            get;
            set;
        }

        #endregion
    }
}
