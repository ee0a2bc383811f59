using System;
using System.Linq;

using Prinemex.WebService.Members.Impl;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.Rights.Impl
{
    /// <summary>
    /// Directory rights of one member. Conversion in both directions assumes DirectoryRights and
    /// WSAccessRights share bit positions, because values are cast directly between them.
    /// </summary>
    public class DirectoryMemberRights : MemberRights, IDirectoryMemberRights
    {
        public DirectoryRights Rights { get; set; }

        #region IMemberRights implementation

        /// <summary>
        /// Konvertiert die Rechteflags in WSAccessRights.
        /// </summary>
        /// <returns>Konvertierte Rechte als WSAccessRights.</returns>
        public override WSAccessRights ConvertToWSAccessRights()
        {
            // Starts from the raw bits. If no branch below matches, they are returned unchanged.
            WSAccessRights returnValue = (WSAccessRights)this.Rights;

            // Exact comparison: any bit beyond All makes this test fail and falls through to the
            // flag checks. The branches run from the fullest set down, so only the first match
            // applies.
            if (this.Rights == DirectoryRights.All) // alles
            {
                returnValue = WSAccessRights.All;
            }
            else if (Rights.HasFlag(DirectoryRights.Write) && Rights.HasFlag(DirectoryRights.Create) &&
                Rights.HasFlag(DirectoryRights.Overwrite) && Rights.HasFlag(DirectoryRights.Delete) &&
                Rights.HasFlag(DirectoryRights.CreateDirectory) && Rights.HasFlag(DirectoryRights.DeleteDirectory) &&
                Rights.HasFlag(DirectoryRights.ChangeRights) && Rights.HasFlag(DirectoryRights.Read)
                )
            {
                // The original bits are discarded here, so for example Execute is kept only as far
                // as All contains it.
                returnValue = WSAccessRights.All | (WSAccessRights)(DirectoryRights.ReadRights | DirectoryRights.ChangeRights);
            }
            else if (Rights.HasFlag(DirectoryRights.Write) && Rights.HasFlag(DirectoryRights.Create) &&
                Rights.HasFlag(DirectoryRights.Overwrite) && Rights.HasFlag(DirectoryRights.Delete) &&
                Rights.HasFlag(DirectoryRights.CreateDirectory) && Rights.HasFlag(DirectoryRights.DeleteDirectory)
            )
            {
                // Um die Lesbarkeit zu verbessern werden die Rechtebits entsprechend der WebService Rechten zusammengezogen:
                // => 2 = (Write / Delete) und (Create / Overwrite) und (CreateDirectory / DeleteDirectory)

                // Alle Flags entfernen, welche hier zusammengezogen werden sollen:
                returnValue -= WSAccessRights.Delete | WSAccessRights.Create | WSAccessRights.Overwrite | WSAccessRights.Write |
                    WSAccessRights.DeleteDirectory | WSAccessRights.CreateDirectory;

                // Subtracting acts as clearing only because the branch condition guarantees all
                // six bits are set. Other bits such as Read or ReadRights survive. Example: Read
                // plus all six write and directory flags becomes Read plus Write.
                returnValue |= WSAccessRights.Write;
            }
            else if (Rights.HasFlag(DirectoryRights.CreateDirectory) && Rights.HasFlag(DirectoryRights.DeleteDirectory))
            {
                // Beispiel: wir haben folgende Rechte (write, delete, create, overwrite, createdirectory, deletedirectory, read, changerights)
                // (createdirectory und deletedirectory stehen in einem Verhältnis) 
                // wir ziehen die Bits einfach zusammen.

                // Um die Lesbarkeit zu verbessern werden die Rechtebits entsprechend der WebService Rechten zusammengezogen:
                // => 96 = (CreateDirectory / DeleteDirectory)

                // Alle Flags entfernen, welche hier zusammengezogen werden sollen:
                returnValue -= (WSAccessRights.DeleteDirectory | WSAccessRights.CreateDirectory);

                // => 96 = (CreateDirectory / DeleteDirectory)
                returnValue |= (WSAccessRights.DeleteDirectory | WSAccessRights.CreateDirectory);
            }

            // Returns the collapsed or the raw value. Callers cannot tell from the result which
            // branch ran.
            return returnValue;
        }

        #endregion

        /// <summary>
        /// Ermittelt sich selbst anhand der übergebenen WSAccessRights
        /// </summary>
        /// <param name="accessRights"></param>
        public void SetRights(WSAccessRights accessRights)
        {
            // Overwrites Rights completely; earlier directory flags are not merged in.
            this.Rights = ConvertToDirectoryRights(accessRights);
        }

        public DirectoryRights ConvertToDirectoryRights(WSAccessRights accessRights)
        {
            // Cast first, then masked, so WS-only bits that share a position with no directory
            // flag are dropped before the flags are added back.
            DirectoryRights returnValue = (DirectoryRights)accessRights;

            // Alle Verzeichnis Rechte entfernen, da ungültige WSAccessRight Bits durch falsche Werte für das Verzeichnis falsch
            // gemappt werden würden
            returnValue &= GetAllDirectoryRights();

            // Exact comparison. It is not exclusive: the HasFlag tests below still run and only
            // add further bits.
            if (accessRights == WSAccessRights.All)
            {
                // => 7 = (Write / Delete) und (Create / Ovewrite) und (CreateDirectory / DeleteDirectory)
                returnValue = returnValue | DirectoryRights.Read | GetAllDirectoryWriteRights() | GetAllDirectoryCreateRights() | DirectoryRights.Execute;
            }

            // Example: Write alone becomes Write, Delete, CreateDirectory and DeleteDirectory,
            // plus whatever Write bit survived the mask.
            if (accessRights.HasFlag(WSAccessRights.Write))
            {
                // => 2 = (Write / Delete) und (Create / Overwrite) und (CreateDirectory / DeleteDirectory)
                returnValue = returnValue | GetAllDirectoryWriteRights() | GetAllDirectoryCreateRights();
            }
            // Each of these tests adds to the previous result, so several WS flags together give
            // the union of their groups.
            if (accessRights.HasFlag(WSAccessRights.Folder))
            {
                // => 96 = (CreateDirectory / DeleteDirectory)
                returnValue = returnValue | GetAllDirectoryCreateRights();
            }
            if (accessRights.HasFlag(WSAccessRights.Profiles))
            {
                // => 504 = (Write / Delete) und (Create / Ovewrite) und (CreateDirectory / DeleteDirectory) und (ReadRights / ChangeRights)
                returnValue = returnValue | GetAllDirectoryCreateRights() | GetAllDirectoryWriteRights() | DirectoryRights.ReadRights | DirectoryRights.ChangeRights;
            }
            if (accessRights.HasFlag(WSAccessRights.InheritablePermission))
            {
                // => 415 = (Write / Delete) und (Create / Ovewrite) und (CreateDirectory / DeleteDirectory) und (Read / ChangeRights)
                returnValue = returnValue | DirectoryRights.Read | DirectoryRights.ChangeRights | GetAllDirectoryWriteRights() | GetAllDirectoryCreateRights();
            }

            // The result can hold more bits than requested but never fewer than the masked input.
            return returnValue;
        }

        public override int GetRightsFlags()
        {
            return (int)Rights;
        }

        /// <summary>
        /// Only Read counts. A member with write or directory rights but no Read is reported as
        /// invalid.
        /// </summary>
        public override bool HasValidRights()
        {
            return Rights.HasFlag(DirectoryRights.Read);
        }

        #region private methods

        /// <summary>
        /// Mask of every directory flag this class produces. Bits outside it are removed on
        /// conversion from WSAccessRights.
        /// </summary>
        private DirectoryRights GetAllDirectoryRights()
        {
            return DirectoryRights.Read | DirectoryRights.Execute | GetAllDirectoryWriteRights() | DirectoryRights.ReadRights | GetAllDirectoryCreateRights() | DirectoryRights.ChangeRights;
        }

        private DirectoryRights GetAllDirectoryCreateRights()
        {
            return DirectoryRights.CreateDirectory | DirectoryRights.DeleteDirectory;
        }

        private DirectoryRights GetAllDirectoryWriteRights()
        {
            return DirectoryRights.Write | DirectoryRights.Delete;
        }

        #endregion
    }

    /// <summary>
    /// Container fuer DirectoryRights Änderungen
    /// </summary>
    public class DirectoryRightsDiffContainer
    {
        /// <summary>
        /// Three diffs are kept apart so directory rights and both inheritable kinds are applied
        /// separately.
        /// </summary>
        public MemberRightsDiff<IDirectoryMemberRights> DirectoryRightsDiff { get; set; }
        public MemberRightsDiff<IInheritableFileMemberRights> InheritableFileRightsDiff { get; set; }
        public MemberRightsDiff<IInheritableDirectoryMemberRights> InheritableDirectoryRightsDiff { get; set; }

        /// <summary>
        /// All diffs are preset, so callers can fill them without null checks.
        /// </summary>
        public DirectoryRightsDiffContainer()
        {
            this.DirectoryRightsDiff = new MemberRightsDiff<IDirectoryMemberRights>();
            this.InheritableFileRightsDiff = new MemberRightsDiff<IInheritableFileMemberRights>();
            this.InheritableDirectoryRightsDiff = new MemberRightsDiff<IInheritableDirectoryMemberRights>();
        }
    }
}
