/*
 * Response container for the rights on one file. Item identifies the file, and FileRights lists
 * the rights already set for each member.
 */
using System.Collections.Generic;

using Prinemex.WebService.Objects;
using Prinemex.WebService.Response.Impl;
using System.Collections.ObjectModel;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.Rights.Impl
{
    public class FileRightsResponseContainer : ResponseContainer, IFileRightsResponseContainer
    {
        #region Properties

        public IWSObjectIdentity Item { get; set; }

        /// <summary>
        /// Rechte, welche bereits auf dem File gesetzt sind.
        /// </summary>
        public ICollection<IFileMemberRights> FileRights { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts with a blank identity and an empty collection, so a new container has no null
        /// members for callers to check.
        /// </summary>
        public FileRightsResponseContainer()
        {
            this.Item = new WSObjectIdentity();
            this.FileRights = new Collection<IFileMemberRights>();
        }

        #endregion
    }
}
