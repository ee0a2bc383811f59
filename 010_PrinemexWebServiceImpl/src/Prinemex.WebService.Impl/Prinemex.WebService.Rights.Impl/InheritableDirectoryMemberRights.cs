namespace Prinemex.WebService.Rights.Impl
{
    public class InheritableDirectoryMemberRights : DirectoryMemberRights, IInheritableDirectoryMemberRights
    {
        #region IMemberRights implementation

        /// <summary>
        /// Konvertiert die Rechteflags in WSAccessRights.
        /// </summary>
        /// <returns>Konvertierte Rechte als WSAccessRights.</returns>
        public override WSAccessRights ConvertToWSAccessRights()
        {
            // The marker bit is added after the base collapse, so the base logic never sees it.
            return base.ConvertToWSAccessRights() | WSAccessRights.InheritableDirectoryPermission;
        }

        #endregion
    }
}
