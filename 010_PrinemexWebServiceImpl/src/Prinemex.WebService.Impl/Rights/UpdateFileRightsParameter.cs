/*
 * Item parameter for updating file rights, adding a collection of per-member file rights to the
 * inherited item parameter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prinemex.WebService.Rights.Impl
{
    /// <summary>
    /// 
    /// </summary>
    public class UpdateFileRightsParameter : Common.Impl.ItemParameter, IUpdateFileRightsParameter
    {
        /// <summary>
        /// 
        /// </summary>
        public UpdateFileRightsParameter()
        {
            // Starts empty rather than null, so entries can be added directly.
            FileRights = new Collection<IFileMemberRights>();
        }

        /// <summary>
        /// 
        /// </summary>
        public ICollection<IFileMemberRights> FileRights { get; set; }
    }
}
