using System.Collections.Generic;

using Prinemex.WebService.Objects;
using Prinemex.WebService.Response.Impl;
using System.Collections.ObjectModel;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.Rights.Impl
{
    /// <summary>
    /// Read-side container. Item and all three collections are never null on a fresh instance.
    /// </summary>
    public class DirectoryRightsResponseContainer : ResponseContainer, IDirectoryRightsResponseContainer
    {
        #region Properties

        public IWSObjectIdentity Item { get; set; }

        /// <summary>
        /// Rechte, welche bereits auf dem Verzeichnis gesetzt sind.
        /// </summary>
        public ICollection<IDirectoryMemberRights> DirectoryRights { get; set; }
        /// <summary>
        /// Rechte die File Objekten zugewiesen werden können, meist sind dies die bereits vererbten Rechte.
        /// </summary>
        public ICollection<IInheritableFileMemberRights> InheritableFileRights { get; set; }
        /// <summary>
        /// Rechte die Directory Objekten zugewiesen werden können, meist sind dies die bereits vererbten Rechte.
        /// </summary>
        public ICollection<IInheritableDirectoryMemberRights> InheritableDirectoryRights { get; set; }

        #endregion

        #region Constructors

        public DirectoryRightsResponseContainer()
        {
            this.Item = new WSObjectIdentity();
            this.DirectoryRights = new Collection<IDirectoryMemberRights>();
            this.InheritableFileRights = new Collection<IInheritableFileMemberRights>();
            this.InheritableDirectoryRights = new Collection<IInheritableDirectoryMemberRights>();
        }

        #endregion
    }
}
