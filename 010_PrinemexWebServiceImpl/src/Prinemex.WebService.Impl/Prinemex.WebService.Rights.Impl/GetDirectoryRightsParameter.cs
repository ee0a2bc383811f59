using System.Collections.Generic;
using System.Collections.ObjectModel;

using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Rights.Impl
{
    /// <summary>
    /// Adds no members to ItemParameter; it exists as a distinct type for its interface.
    /// </summary>
    public class GetDirectoryRightsParameter : ItemParameter, IGetDirectoryRightsParameter
    {
    }
    public class DirectoryRightsResponse
    {
        #region Properties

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

        /// <summary>
        /// Collections are preset empty. Unlike the response container there is no Item.
        /// </summary>
        public DirectoryRightsResponse()
        {
            this.DirectoryRights = new Collection<IDirectoryMemberRights>();
            this.InheritableFileRights = new Collection<IInheritableFileMemberRights>();
            this.InheritableDirectoryRights = new Collection<IInheritableDirectoryMemberRights>();
        }

        #endregion
    }
}
