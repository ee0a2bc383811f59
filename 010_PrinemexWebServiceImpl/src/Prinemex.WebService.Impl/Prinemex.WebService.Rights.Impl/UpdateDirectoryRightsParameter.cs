using System.Collections.Generic;
using System.Collections.ObjectModel;

using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Rights.Impl
{
    public class UpdateDirectoryRightsParameter : ItemParameter, IUpdateDirectoryRightsParameter
    {
        #region Properties

        /// <summary>
        /// Rechte, welche auf dem Verzeichnis gesetzt werden sollen.
        /// </summary>
        public ICollection<IDirectoryMemberRights> DirectoryRights { get; set; }
        /// <summary>
        /// Rechte die File Objekten zugewiesen werden sollen, meist sind dies die bereits vererbten Rechte.
        /// </summary>
        public ICollection<IInheritableFileMemberRights> InheritableFileRights { get; set; }
        /// <summary>
        /// Rechte die Directory Objekten zugewiesen werden sollen, meist sind dies die bereits vererbten Rechte.
        /// </summary>
        public ICollection<IInheritableDirectoryMemberRights> InheritableDirectoryRights { get; set; }

        #endregion

        #region Constructors

        public UpdateDirectoryRightsParameter()
        {
            this.DirectoryRights = new Collection<IDirectoryMemberRights>();
            this.InheritableFileRights = new Collection<IInheritableFileMemberRights>();
            this.InheritableDirectoryRights = new Collection<IInheritableDirectoryMemberRights>();
        }

        #endregion
    }
}
