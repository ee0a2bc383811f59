using System;
using System.Linq;

using Prinemex.WebService.Members.Impl;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.Rights.Impl
{
    /// <summary>
    /// File rights of one member. Like the directory variant, it casts directly between FileRights
    /// and WSAccessRights.
    /// </summary>
    public class FileMemberRights : MemberRights, IFileMemberRights
    {
        public FileRights Rights { get; set; }

        #region IMemberRights implementation

        /// <summary>
        /// Konvertiert die Rechteflags in WSAccessRights.
        /// </summary>
        /// <returns>Konvertierte Rechte als WSAccessRights.</returns>
        public override WSAccessRights ConvertToWSAccessRights()
        {
            // Without Write and Create both set, the raw bits are returned unchanged.
            WSAccessRights returnValue = (WSAccessRights)this.Rights;

            // Both Write and Create are needed. Write without Create passes through uncollapsed.
            if (Rights.HasFlag(FileRights.Write) && Rights.HasFlag(FileRights.Create))
            {
                // Um die Lesbarkeit zu verbessern werden die Rechtebits entsprechend der WebService Rechten zusammengezogen:
                // => 2 = (Write / Delete) und (Create / Overwrite)

                // Alle Flags entfernen, welche hier zusammengezogen werden sollen:
                returnValue &= ~(WSAccessRights)(FileRights.Write | FileRights.Create | FileRights.Overwrite | FileRights.Delete);

                // => 2 = (Write / Delete) und (Create / Overwrite)
                returnValue |= WSAccessRights.Write;
            }

            // Example: Read, Write, Create, Overwrite and Delete become Read plus WS Write.
            return returnValue;
        }

        #endregion

        /// <summary>
        /// Ermittelt sich selbst anhand der übergebenen WSAccessRights
        /// </summary>
        /// <param name="accessRights"></param>
        public void SetRights(WSAccessRights accessRights)
        {
            this.Rights = ConvertToFileRights(accessRights);
        }

        public FileRights ConvertToFileRights(WSAccessRights accessRights)
        {
            // The mask drops WS bits that would map to wrong file flags.
            FileRights returnValue = (FileRights)accessRights;

            // Alle Datei Rechte entfernen, da ungültige WSAccessRight Bits durch falsche Werte für die Datei auch falsch gemappt
            // werden würden
            returnValue &= GetAllFileRights();

            // For All the masked value is replaced, not extended, so ReadRights and ChangeRights
            // are not in the result.
            if (accessRights == WSAccessRights.All)
            {
                // => 1 = Lesen
                returnValue = FileRights.Read | GetAllFileWriteRights() | FileRights.Execute;
            }
            else if (accessRights.HasFlag(WSAccessRights.Write))
            {
                // => 2 = (Write / Delete) und (Create / Overwrite)

                returnValue = returnValue | GetAllFileWriteRights();
            }

            return returnValue;
        }

        public override int GetRightsFlags()
        {
            return (int)Rights;
        }

        /// <summary>
        /// Only Read counts, as for directories.
        /// </summary>
        public override bool HasValidRights()
        {
            return Rights.HasFlag(FileRights.Read);
        }

        #region private methods

        private FileRights GetAllFileRights()
        {
            return FileRights.Read | GetAllFileWriteRights() | FileRights.Execute | FileRights.ReadRights | FileRights.ChangeRights;
        }

        private FileRights GetAllFileWriteRights()
        {
            return FileRights.Write | FileRights.Delete;
        }

        #endregion
    }

    /// <summary>
    /// Container fuer FileRights Änderungen
    /// </summary>
    public class FileRightsDiffContainer
    {
        public MemberRightsDiff<IFileMemberRights> FileRightsDiff { get; set; }

        public FileRightsDiffContainer()
        {
            this.FileRightsDiff = new MemberRightsDiff<IFileMemberRights>();
        }
    }
}
