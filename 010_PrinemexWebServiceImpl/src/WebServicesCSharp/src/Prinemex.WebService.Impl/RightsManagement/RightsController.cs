using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Members;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;
using PRINEMEXLib;

namespace Prinemex.WebService.Rights.Impl
{
    /// <summary>
    /// Holds no state besides the members controller, so each call reads the rights and the member
    /// dictionaries afresh from the object and the controller.
    /// </summary>
    public class RightsController : IRightsController
    {
        #region Consts

        /// <summary>
        /// Bit masks tested against the dwFlags value of a user or group object: bit 8 marks a user
        /// inactive, bit 4 a group inactive, and bit 32 a group that carries no rights. The user
        /// and group masks are negated to form the type filter in GetUserOrGroup, and the value 32
        /// is also passed as the flags argument of IsLockedFor in both update methods.
        /// </summary>
        private const int WMUserTypeInactive = 8;
        private const int WMGroupTypeInactive = 4;
        private const int WMGroupTypeNoRights = 32;

        #endregion

        #region Fields

        /// <summary>
        /// Supplies the user and group dictionaries, the member type lookup by id and the member
        /// lookups that replace request members; assigned once in the constructor and never null
        /// afterwards.
        /// </summary>
        protected readonly IMembersController MembersController;

        #endregion

        #region Constructors

        public RightsController(IMembersController membersController)
        {
            // Rejecting null here means no later method has to test the controller before using
            // it.
            if (membersController == null)
            {
                throw new ArgumentNullException(nameof(membersController));
            }

            MembersController = membersController;
        }

        #endregion

        #region Methodes

        #region Public

        #region Get

        /// <summary>
        /// Builds one FileMemberRights per usable entry of the object's AccessRight relation. An
        /// entry is skipped when its dwFlags is missing or disabled, or when it has no
        /// AccessRightUserOrGroup relation. It is also skipped when that user or group is inactive,
        /// when dwAccessRight or dwUserOrGroupID is missing, or when the id is absent from the
        /// matching dictionary. Results follow relation order and repeat a member if the relation
        /// does. Unlike the directory reader, a missing relation throws instead of returning an
        /// empty result.
        /// </summary>
        public IFileRightsResponseContainer GetFileRights(IGetFileRightsParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            IWMObject7 wmObject = Common.Impl.Functions.GetObject(parameter.Item);
            if (wmObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            IFileRightsResponseContainer container = new FileRightsResponseContainer
            {
                Item = Converter.WMObjectToObjectIdentity(wmObject)
            };

            Objects.Entity entity = Converter.ConvertEntity(wmObject.aWMEntity);
            // Every entity that GetAccessRightRelationNameByEntity accepts maps to the same
            // relation name; any other entity throws here, before the relation is looked up.
            string accessRightRelationName = GetAccessRightRelationNameByEntity(entity);

            IWMObjectRelation accessRightRelation = wmObject.GetWMObjectRelationByName(accessRightRelationName);
            if (accessRightRelation == null)
            {
                throw new Exception("FilesController.GetFileRights() can not get the access rights relation for the item: " + container.Item.LocationComplete);
            }

            // Both dictionaries are loaded once per call with a null argument and reused for every
            // relation entry; an id that is not in them is dropped rather than looked up again.
            IDictionary<long, IMember> usersDict = MembersController.GetUsers(null);
            IDictionary<long, IMember> groupsDict = MembersController.GetGroups(null);

            int numOfAccessRights = accessRightRelation.Count;
            WMObject currAccessRightRelationItem = null;
            for (int i = 0; i < numOfAccessRights; i++)
            {
                currAccessRightRelationItem = accessRightRelation.Item(i);
                object currEntityFlagsValue = currAccessRightRelationItem.GetVariableValue("dwFlags");
                if (currEntityFlagsValue != null)
                {
                    WMAccessRightFlag currEntityFlags = (WMAccessRightFlag)Convert.ToInt32(currEntityFlagsValue);
                    if (!IsAccessRightDisabled(currEntityFlags))
                    {
                        WMObjectRelation userOrGroupRelation = currAccessRightRelationItem.GetWMObjectRelationByName("AccessRightUserOrGroup");
                        if (userOrGroupRelation != null)
                        {
                            WMObject userOrGroup = userOrGroupRelation.Item(0);
                            WMEntity userOrGroupEntity = userOrGroup.aWMEntity;
                            // Only the first object of the user-or-group relation is used, and
                            // Convert.ToInt32 turns a missing dwFlags value (null) into 0, which
                            // IsUserOrGroupInactive treats as active.
                            int userOrGroupGlobalFlags = Convert.ToInt32(userOrGroup.GetVariableValue("dwFlags"));
                            if (!IsUserOrGroupInactive(userOrGroupEntity, userOrGroupGlobalFlags))
                            {
                                object dwAccessRight = currAccessRightRelationItem.GetVariableValue("dwAccessRight");
                                if (dwAccessRight != null)
                                {
                                    // Unboxing to the enum works only when the stored value is
                                    // boxed as the enum or its underlying type; any other boxed
                                    // type throws InvalidCastException out of this method, whereas
                                    // GetInheritableRights logs and skips such an entry.
                                    WSAccessRights currAccessRight = (WSAccessRights)dwAccessRight;
                                    object dwUserOrGroupId = currAccessRightRelationItem.GetVariableValue("dwUserOrGroupID");
                                    if (dwUserOrGroupId != null)
                                    {
                                        long userOrGroupId = Convert.ToInt64(dwUserOrGroupId);
                                        // The member type comes from a per-id lookup on the
                                        // controller, not from the relation object's entity, and
                                        // decides which dictionary is consulted; ids of any other
                                        // type are ignored.
                                        MemberTypes memberTypesFromDb = MembersController.GetMemberTypeById(userOrGroupId);
                                        if (memberTypesFromDb == MemberTypes.User)
                                        {
                                            if (usersDict.ContainsKey(userOrGroupId))
                                            {
                                                // Member is the dictionary's own instance, and
                                                // SetRights receives the raw relation value for that
                                                // entry.
                                                FileMemberRights rights = new FileMemberRights { Member = usersDict[userOrGroupId] };
                                                rights.SetRights(currAccessRight);
                                                container.FileRights.Add(rights);
                                            }
                                        }
                                        else if (memberTypesFromDb == MemberTypes.Group)
                                        {
                                            if (groupsDict.ContainsKey(userOrGroupId))
                                            {
                                                FileMemberRights rights = new FileMemberRights { Member = groupsDict[userOrGroupId] };
                                                rights.SetRights(currAccessRight);
                                                container.FileRights.Add(rights);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return container;
        }

        #endregion

        #region Update

        public IItemResponseContainer UpdateDirectoryRights(IUpdateDirectoryRightsParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }
            if (parameter.DirectoryRights == null)
            {
                throw new ArgumentNullException("parameter.DirectoryRights");
            }

            IWMObject7 wmObject = Common.Impl.Functions.GetObject(parameter.Item);
            if (wmObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            IItemResponseContainer container = new ItemResponseContainer
            {
                Item = new WSObject(parameter.Item)
            };

            // The finally block unlocks only when IsLockedFor(false, 32) reports a lock, so it
            // also runs when LockRights failed and its exception is already propagating.
            int flagsAlreadyLocked = WMGroupTypeNoRights;
            try
            {
                // A false result from LockRights ends the update with a FileLocked error before
                // any rights are read or written.
                if (!wmObject.LockRights())
                {
                    throw new WebServiceException($"The directory '{wmObject.aPath}' could not be locked for rights editing.", ErrorCodes.FileLocked);
                }

                IGetDirectoryRightsParameter requestParam = new GetDirectoryRightsParameter
                {
                    Item = parameter.Item
                };
                // Current rights are read after the lock is taken, so the diff describes the state
                // that the writes below change.
                IDirectoryRightsResponseContainer currentDirectoryRights = GetDirectoryRights(requestParam);

                // The requested collections are changed in place while the diff is built, because
                // their members are replaced by controller members.
                DirectoryRightsDiffContainer rightsDiffContainer = CreateDirectoryRightsDiffContainer(currentDirectoryRights.DirectoryRights, parameter.DirectoryRights,
                    currentDirectoryRights.InheritableFileRights, parameter.InheritableFileRights, currentDirectoryRights.InheritableDirectoryRights, parameter.InheritableDirectoryRights);

                // The AccessRight relation is only resolved and touched when the direct-rights
                // diff has an update, a creation or a deletion.
                if (rightsDiffContainer.DirectoryRightsDiff.HasChanges())
                {
                    Entity entity = Converter.ConvertEntity(wmObject.aWMEntity);
                    string accessRightRelationName = GetAccessRightRelationNameByEntity(entity);

                    IWMObjectRelation4 accessRightRelation = wmObject.GetWMObjectRelationByName(accessRightRelationName) as IWMObjectRelation4;
                    if (accessRightRelation == null)
                    {
                        throw new Exception("RightsController.UpdateDirectoryRights() can not get the access rights relation for the item: " + parameter.Item.LocationComplete);
                    }

                    // Updates and deletions run before insertions, so the backward walk covers
                    // only the entries that existed before any new entry is inserted.
                    UpdateOrDeleteAccessRights(accessRightRelation, rightsDiffContainer.DirectoryRightsDiff.UpdatableRights, rightsDiffContainer.DirectoryRightsDiff.DeletableRights);
                    AddAccessRights(accessRightRelation, rightsDiffContainer.DirectoryRightsDiff.CreatableRights);
                }

                if (rightsDiffContainer.InheritableFileRightsDiff.HasChanges() || rightsDiffContainer.InheritableDirectoryRightsDiff.HasChanges())
                {
                    Entity entity = Converter.ConvertEntity(wmObject.aWMEntity);
                    string copyRightRelationName = GetCopyRightRelationNameByEntity(entity);

                    IWMObjectRelation4 copyRightAccessRightRelation = wmObject.GetWMObjectRelationByName(copyRightRelationName) as IWMObjectRelation4;
                    if (copyRightAccessRightRelation == null)
                    {
                        throw new Exception("RightsController.UpdateDirectoryRights() can not get the inheritable access rights relation for the item: " + parameter.Item.LocationComplete);
                    }

                    UpdateOrDeleteInheritableAccessRights(copyRightAccessRightRelation,
                        rightsDiffContainer.InheritableFileRightsDiff.UpdatableRights, rightsDiffContainer.InheritableFileRightsDiff.DeletableRights,
                        rightsDiffContainer.InheritableDirectoryRightsDiff.UpdatableRights, rightsDiffContainer.InheritableDirectoryRightsDiff.DeletableRights);

                    AddAccessRights(copyRightAccessRightRelation, rightsDiffContainer.InheritableFileRightsDiff.CreatableRights);
                    AddAccessRights(copyRightAccessRightRelation, rightsDiffContainer.InheritableDirectoryRightsDiff.CreatableRights);
                }

                // Save runs after every successful pass, even when none of the diffs had changes.
                wmObject.Save();
            }
            finally
            {
                if (wmObject != null)
                {
                    if (wmObject.IsLockedFor(false, flagsAlreadyLocked))
                    {
                        wmObject.unlock();
                    }
                }
            }

            return container;
        }

        /// <summary>
        /// Follows the same lock, diff, write, save and unlock sequence as UpdateDirectoryRights,
        /// for the single AccessRight relation of a file. There is no HasChanges test here.
        /// UpdateOrDeleteAccessRights and AddAccessRights return early on empty dictionaries, so an
        /// unchanged request only saves.
        /// </summary>
        public IItemResponseContainer UpdateFileRights(IUpdateFileRightsParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }
            if (parameter.FileRights == null)
            {
                throw new ArgumentNullException("parameter.FileRights");
            }

            IWMObject7 wmObject = Common.Impl.Functions.GetObject(parameter.Item);
            if (wmObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            IItemResponseContainer container = new ItemResponseContainer
            {
                Item = new WSObject(parameter.Item)
            };

            int flagsAlreadyLocked = WMGroupTypeNoRights;
            try
            {
                if (!wmObject.LockRights())
                {
                    throw new WebServiceException($"The file '{wmObject.aPath}' could not be locked for rights editing.", ErrorCodes.FileLocked);
                }

                Entity entity = Converter.ConvertEntity(wmObject.aWMEntity);
                string accessRightRelationName = GetAccessRightRelationNameByEntity(entity);

                // The relation is resolved before the current rights are read, so an unsupported
                // entity or a missing relation fails before any diff is built; GetFileRights
                // resolves the same relation again.
                IWMObjectRelation4 accessRightRelation = wmObject.GetWMObjectRelationByName(accessRightRelationName) as IWMObjectRelation4;
                if (accessRightRelation == null)
                {
                    throw new Exception("RightsController.UpdateFileRights() can not get the access rights relation for the item: " + parameter.Item.LocationComplete);
                }

                IGetFileRightsParameter requestParam = new GetFileRightsParameter
                {
                    Item = parameter.Item
                };
                // Entries that GetFileRights hides, such as disabled entries or inactive members,
                // never count as current rights; a requested member whose only entry is hidden is
                // therefore treated as new and lands in the creatable set.
                IFileRightsResponseContainer currentFileRights = GetFileRights(requestParam);
                FileRightsDiffContainer rightsDiffContainer = CreateFileRightsDiffContainer(currentFileRights.FileRights, parameter.FileRights);

                UpdateOrDeleteAccessRights(accessRightRelation, rightsDiffContainer.FileRightsDiff.UpdatableRights, rightsDiffContainer.FileRightsDiff.DeletableRights);
                AddAccessRights(accessRightRelation, rightsDiffContainer.FileRightsDiff.CreatableRights);

                wmObject.Save();
            }
            finally
            {
                if (wmObject != null)
                {
                    if (wmObject.IsLockedFor(false, flagsAlreadyLocked))
                    {
                        wmObject.unlock();
                    }
                }
            }

            return container;
        }

        #endregion

        #endregion

        #region Protected

        /// <summary>
        /// Replaces each request member with a clone of the controller's member. The lookup uses
        /// the id when it is positive and otherwise the type, name and domain. It must run before
        /// the Fill methods, which match current and new rights by Member.Id; a member sent with
        /// only a name would otherwise keep its request id. Null entries, null members and members
        /// the controller cannot find are left as they are.
        /// </summary>
        protected void ExtractMemberDetails<T>(ICollection<T> memberRightsCollection) where T : IMemberRights
        {
            //Hole aus den übergebenen IMemberRights Objekten aus den IMebers die eigentlichen Mitglieder-Objekte aus den Controllern.

            foreach (T memberRight in memberRightsCollection)
            {
                // Member is set through this interface reference, which for reference-type
                // elements updates the object held in the collection itself.
                IMemberRights memberRights = memberRight;
                if (memberRights?.Member != null)
                {
                    IMember member = GetMemberFromMembersController(memberRights.Member);
                    if (member != null)
                    {
                        memberRights.Member = member;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the direct, inheritable-file and inheritable-folder diffs with the same steps for
        /// each set: resolve the request members, then fill the updatable, creatable and deletable
        /// dictionaries keyed by member id. All six collections must be non-null.
        /// </summary>
        public DirectoryRightsDiffContainer CreateDirectoryRightsDiffContainer(ICollection<IDirectoryMemberRights> currentDirectoryRights, ICollection<IDirectoryMemberRights> newDirectoryRights,
            ICollection<IInheritableFileMemberRights> currentInheritableFileRights, ICollection<IInheritableFileMemberRights> newInheritableFileRights,
            ICollection<IInheritableDirectoryMemberRights> currentInheritableDirectoryRights, ICollection<IInheritableDirectoryMemberRights> newInheritableDirectoryRights)
        {
            if (currentDirectoryRights == null)
            {
                throw new ArgumentNullException(nameof(currentDirectoryRights));
            }
            if (newDirectoryRights == null)
            {
                throw new ArgumentNullException(nameof(newDirectoryRights));
            }
            if (currentInheritableFileRights == null)
            {
                throw new ArgumentNullException(nameof(currentInheritableFileRights));
            }
            if (newInheritableFileRights == null)
            {
                throw new ArgumentNullException(nameof(newInheritableFileRights));
            }
            if (currentInheritableDirectoryRights == null)
            {
                throw new ArgumentNullException(nameof(currentInheritableDirectoryRights));
            }
            if (newInheritableDirectoryRights == null)
            {
                throw new ArgumentNullException(nameof(newInheritableDirectoryRights));
            }

            DirectoryRightsDiffContainer container = new DirectoryRightsDiffContainer();

            // Members are resolved before each group of Fill calls so the id comparisons inside
            // them use controller ids.
            ExtractMemberDetails(newDirectoryRights);
            FillUpdatableRightsDict(container.DirectoryRightsDiff.UpdatableRights, currentDirectoryRights, newDirectoryRights);
            FillCreatableRightsDict(container.DirectoryRightsDiff.CreatableRights, currentDirectoryRights, newDirectoryRights);
            FillDeletableRightsDict(container.DirectoryRightsDiff.DeletableRights, currentDirectoryRights, newDirectoryRights);

            ExtractMemberDetails(newInheritableFileRights);
            FillUpdatableRightsDict(container.InheritableFileRightsDiff.UpdatableRights, currentInheritableFileRights, newInheritableFileRights);
            FillCreatableRightsDict(container.InheritableFileRightsDiff.CreatableRights, currentInheritableFileRights, newInheritableFileRights);
            FillDeletableRightsDict(container.InheritableFileRightsDiff.DeletableRights, currentInheritableFileRights, newInheritableFileRights);

            ExtractMemberDetails(newInheritableDirectoryRights);
            FillUpdatableRightsDict(container.InheritableDirectoryRightsDiff.UpdatableRights, currentInheritableDirectoryRights, newInheritableDirectoryRights);
            FillCreatableRightsDict(container.InheritableDirectoryRightsDiff.CreatableRights, currentInheritableDirectoryRights, newInheritableDirectoryRights);
            FillDeletableRightsDict(container.InheritableDirectoryRightsDiff.DeletableRights, currentInheritableDirectoryRights, newInheritableDirectoryRights);

            return container;
        }

        /// <summary>
        /// File counterpart of CreateDirectoryRightsDiffContainer, built from a single pair of
        /// current and requested collections.
        /// </summary>
        public FileRightsDiffContainer CreateFileRightsDiffContainer(ICollection<IFileMemberRights> currentFileRights, ICollection<IFileMemberRights> newFileRights)
        {
            if (currentFileRights == null)
            {
                throw new ArgumentNullException(nameof(currentFileRights));
            }
            if (newFileRights == null)
            {
                throw new ArgumentNullException(nameof(newFileRights));
            }

            FileRightsDiffContainer container = new FileRightsDiffContainer();

            ExtractMemberDetails(newFileRights);
            FillUpdatableRightsDict(container.FileRightsDiff.UpdatableRights, currentFileRights, newFileRights);
            FillCreatableRightsDict(container.FileRightsDiff.CreatableRights, currentFileRights, newFileRights);
            FillDeletableRightsDict(container.FileRightsDiff.DeletableRights, currentFileRights, newFileRights);

            return container;
        }

        /// <summary>
        /// Selects requested rights whose member id already has current rights with different
        /// flags, provided the requested rights are valid. Example: current {id 5: flags 1} and new
        /// {id 5: flags 3} give an update for 5, while new {id 5: flags 1} gives none. Every Member
        /// in both collections is read for its Id inside the lambdas.
        /// </summary>
        protected void FillUpdatableRightsDict<T>(IDictionary<long, T> updatableRightsDict, ICollection<T> currentMemberRights, ICollection<T> newMemberRights)
            where T : IMemberRights
        {
            IEnumerable<T> updatableMemberRights =
                newMemberRights.Where(newItem => currentMemberRights.Any(currentItem => (currentItem.Member.Id == newItem.Member.Id) && (currentItem.GetRightsFlags() != newItem.GetRightsFlags())) && newItem.HasValidRights());

            foreach (T memberRights in updatableMemberRights)
            {
                // ContainsKey keeps the first qualifying entry for a member id and ignores later
                // duplicates from the request.
                if ((memberRights != null) && (memberRights.Member != null) && (!updatableRightsDict.ContainsKey(memberRights.Member.Id)))
                {
                    updatableRightsDict.Add(memberRights.Member.Id, memberRights);
                }
            }
        }

        /// <summary>
        /// Selects requested rights whose member id has no current rights at all and whose rights
        /// are valid; an invalid new entry is never created and is listed by
        /// FillDeletableRightsDict instead.
        /// </summary>
        protected void FillCreatableRightsDict<T>(IDictionary<long, T> creatableRightsDict, ICollection<T> currentMemberRights, ICollection<T> newMemberRights)
            where T : IMemberRights
        {
            IEnumerable<T> creatableMemberRights =
                newMemberRights.Where(newItem => !currentMemberRights.Any(currentItem => currentItem.Member.Id == newItem.Member.Id) && newItem.HasValidRights() );

            foreach (T memberRights in creatableMemberRights)
            {
                if ((memberRights != null) && (memberRights.Member != null) && (!creatableRightsDict.ContainsKey(memberRights.Member.Id)))
                {
                    creatableRightsDict.Add(memberRights.Member.Id, memberRights);
                }
            }
        }

        /// <summary>
        /// Lists current rights whose member is absent from the request, followed by requested
        /// rights that are not valid. Example: current {4, 5} and new {5 valid, 6 invalid} give
        /// deletions for 4 and 6. An invalid new entry for 5 would delete 5 while
        /// FillUpdatableRightsDict skips it. An id without any relation entry, like 6, matches
        /// nothing later in UpdateOrDeleteAccessRights.
        /// </summary>
        protected void FillDeletableRightsDict<T>(IDictionary<long, T> deletableRightsDict, ICollection<T> currentMemberRights, ICollection<T> newMemberRights)
            where T : IMemberRights
        {
            IEnumerable<T> deletableMemberRights =
                currentMemberRights.Where(currentItem => !newMemberRights.Any(newItem => newItem.Member.Id == currentItem.Member.Id)).Concat(newMemberRights.Where(newItem => !newItem.HasValidRights()));

            foreach (T memberRights in deletableMemberRights)
            {
                if ((memberRights != null) && (memberRights.Member != null) && (!deletableRightsDict.ContainsKey(memberRights.Member.Id)))
                {
                    deletableRightsDict.Add(memberRights.Member.Id, memberRights);
                }
            }
        }

        /// <summary>
        /// Only an exact DisableBranch value counts; this is an equality test, not a bit test, so
        /// other bits set alongside it make the entry count as enabled.
        /// </summary>
        public bool IsAccessRightDisabled(WMAccessRightFlag accessRightFlag)
        {
            return accessRightFlag == WMAccessRightFlag.DisableBranch;
        }

        /// <summary>
        /// Tests the inactive mask that fits the entity. With flags 12 a group is inactive (12
        /// &amp; 4 = 4) and so is a user (12 &amp; 8 = 8). With flags 6 a group is inactive (6
        /// &amp; 4 = 4) but a user is not (6 &amp; 8 = 0). Any other entity is never inactive.
        /// </summary>
        public bool IsUserOrGroupInactive(WMEntity userOrGroupEntity, int userOrGroupGlobalFlags)
        {
            if (userOrGroupEntity == WMEntity.ENTITY_WMGROUP)
            {
                if ((userOrGroupGlobalFlags & WMGroupTypeInactive) > 0)
                {
                    return true;
                }
            }
            else if (userOrGroupEntity == WMEntity.ENTITY_WMUSER)
            {
                if ((userOrGroupGlobalFlags & WMUserTypeInactive) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks a name up as a user first and, only when that finds nothing, as a group, returning
        /// the first match or null. The type filter passed to GetUsersOrGroups is the negated
        /// inactive mask of the searched entity: -8 for users, -4 for groups. AddAccessRights calls
        /// it with a name of the form domain\name.
        /// </summary>
        public WMObject GetUserOrGroup(IPrinemexConnection connection, string name)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (connection.WMSession == null)
            {
                Exceptions.ThrowSessionException("The session object is null.");
            }

            int userType = -WMUserTypeInactive;
            IWMObjects5 usersOrGroups = connection.WMSession.GetUsersOrGroups(WMEntity.ENTITY_WMUSER, false, name, userType) as IWMObjects5;
            if ((usersOrGroups == null) || (usersOrGroups.Count == 0))
            {
                userType = -WMGroupTypeInactive;
                usersOrGroups = connection.WMSession.GetUsersOrGroups(WMEntity.ENTITY_WMGROUP, false, name, userType) as IWMObjects5;
            }

            if ((usersOrGroups == null) || (usersOrGroups.Count == 0))
            {
                return null;
            }

            // The match is taken out of the result collection before Clear is called on it, and
            // that reference is what the caller receives.
            WMObject userOrGroup = usersOrGroups.Item(0);
            usersOrGroups.Clear();
            return userOrGroup;
        }

        /// <summary>
        /// Only groups can fail this test. A group whose dwFlags has bit 32 set, such as 36 (36
        /// &amp; 32 = 32), is not a rights carrier. A user, another entity or a group without a
        /// dwFlags value always is. A null argument throws.
        /// </summary>
        public bool IsRightsCarrier(IWMObject userOrGroup)
        {
            if (userOrGroup == null)
            {
                throw new ArgumentNullException(nameof(userOrGroup));
            }

            bool isRightsCarrier = true;
            if (userOrGroup.aWMEntity == WMEntity.ENTITY_WMGROUP)
            {
                object userOrGroupFlagsValue = userOrGroup.GetVariableValue("dwFlags");
                if (userOrGroupFlagsValue != null)
                {
                    int userOrGroupFlags = Convert.ToInt32(userOrGroupFlagsValue);
                    if ((userOrGroupFlags & WMGroupTypeNoRights) > 0)
                    {
                        isRightsCarrier = false;
                    }
                }
            }
            return isRightsCarrier;
        }

        #region Get

        /// <summary>
        /// Wraps the object-level reader with the lookup and identity of the request item; the
        /// three collections are copied over only when the reader returns a result, otherwise the
        /// container keeps its own initial values.
        /// </summary>
        public IDirectoryRightsResponseContainer GetDirectoryRights(IGetDirectoryRightsParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            IWMObject7 wmObject = Common.Impl.Functions.GetObject(parameter.Item);
            if (wmObject == null)
            {
                Exceptions.ObjectNotFoundException(parameter.Item);
            }

            IDirectoryRightsResponseContainer container = new DirectoryRightsResponseContainer
            {
                Item = Converter.WMObjectToObjectIdentity(wmObject)
            };

            DirectoryRightsResponse wmRights = GetDirectoryRights(wmObject);
            if (wmRights != null)
            {
                container.DirectoryRights = wmRights.DirectoryRights;
                container.InheritableDirectoryRights = wmRights.InheritableDirectoryRights;
                container.InheritableFileRights = wmRights.InheritableFileRights;
            }

            return container;
        }

        protected DirectoryRightsResponse GetDirectoryRights(PRINEMEXLib.IWMObject7 wmObject)
        {
            IDictionary<long, IMember> usersDict = MembersController.GetUsers(null);
            IDictionary<long, IMember> groupsDict = MembersController.GetGroups(null);

            DirectoryRightsResponse inheritedRights = GetInheritableRights(wmObject, usersDict, groupsDict);

            DirectoryRightsResponse allRights = new DirectoryRightsResponse
            {
                DirectoryRights = GetDirectoryRights(wmObject, usersDict, groupsDict),
                InheritableFileRights = inheritedRights.InheritableFileRights,
                InheritableDirectoryRights = inheritedRights.InheritableDirectoryRights
            };

            return allRights;
        }

        /// <summary>
        /// Directory counterpart of GetFileRights, with the same per-entry filters written inline;
        /// unlike GetFileRights, a missing AccessRight relation yields an empty collection instead
        /// of an exception.
        /// </summary>
        protected ICollection<IDirectoryMemberRights> GetDirectoryRights(IWMObject7 wmObject, IDictionary<long, IMember> usersDict, IDictionary<long, IMember> groupsDict)
        {
            ICollection<IDirectoryMemberRights> container = new Collection<IDirectoryMemberRights>();

            Entity entity = Converter.ConvertEntity(wmObject.aWMEntity);
            string accessRightRelationName = GetAccessRightRelationNameByEntity(entity);

            WMObjectRelation accessRightRelation = wmObject.GetWMObjectRelationByName(accessRightRelationName);
            if (accessRightRelation == null)
            {
                return container;
            }

            int numOfAccessRights = accessRightRelation.Count;
            WMObject currAccessRightRelationItem = null;
            for (int i = 0; i < numOfAccessRights; i++)
            {
                currAccessRightRelationItem = accessRightRelation.Item(i);
                object currEntityFlagsValue = currAccessRightRelationItem.GetVariableValue("dwFlags");
                if (currEntityFlagsValue != null)
                {
                    int currEntityFlags = Convert.ToInt32(currEntityFlagsValue);
                    if (currEntityFlags != (int)WMAccessRightFlag.DisableBranch)
                    {
                        WMObjectRelation userOrGroupRelation = currAccessRightRelationItem.GetWMObjectRelationByName("AccessRightUserOrGroup");
                        if (userOrGroupRelation != null)
                        {
                            WMObject userOrGroup = userOrGroupRelation.Item(0);
                            WMEntity userOrGroupEntity = userOrGroup.aWMEntity;
                            int userOrGroupGlobalFlags = Convert.ToInt32(userOrGroup.GetVariableValue("dwFlags"));
                            // This condition is the negation of IsUserOrGroupInactive: a group
                            // passes when bit 4 is clear, a user when bit 8 is clear, and any
                            // other entity always passes.
                            if (((userOrGroupEntity != WMEntity.ENTITY_WMGROUP) || ((userOrGroupGlobalFlags & WMGroupTypeInactive) <= 0)) &&
                                ((userOrGroupEntity != WMEntity.ENTITY_WMUSER) || ((userOrGroupGlobalFlags & WMUserTypeInactive) <= 0)))
                            {
                                object dwAccessRight = currAccessRightRelationItem.GetVariableValue("dwAccessRight");
                                if (dwAccessRight != null)
                                {
                                    WSAccessRights currAccessRight = (WSAccessRights)dwAccessRight;
                                    object dwUserOrGroupId = currAccessRightRelationItem.GetVariableValue("dwUserOrGroupID");
                                    if (dwUserOrGroupId != null)
                                    {
                                        long userOrGroupId = Convert.ToInt64(dwUserOrGroupId);
                                        MemberTypes memberTypesFromDb = MembersController.GetMemberTypeById(userOrGroupId);
                                        if (memberTypesFromDb == MemberTypes.User)
                                        {
                                            if (usersDict.ContainsKey(userOrGroupId))
                                            {
                                                DirectoryMemberRights rights = new DirectoryMemberRights { Member = usersDict[userOrGroupId] };
                                                rights.SetRights(currAccessRight);
                                                container.Add(rights);
                                            }
                                        }
                                        else if (memberTypesFromDb == MemberTypes.Group)
                                        {
                                            if (groupsDict.ContainsKey(userOrGroupId))
                                            {
                                                DirectoryMemberRights rights = new DirectoryMemberRights { Member = groupsDict[userOrGroupId] };
                                                rights.SetRights(currAccessRight);
                                                container.Add(rights);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return container;
        }

        protected DirectoryRightsResponse GetInheritableRights(PRINEMEXLib.IWMObject7 wmObject, IDictionary<long, IMember> usersDict, IDictionary<long, IMember> groupsDict)
        {
            DirectoryRightsResponse container = new DirectoryRightsResponse();

            Entity entity = Converter.ConvertEntity(wmObject.aWMEntity);
            string copyRightRelationName = GetCopyRightRelationNameByEntity(entity);

            WMObjectRelation copyAccessRightRelation = wmObject.GetWMObjectRelationByName(copyRightRelationName);
            if (copyAccessRightRelation == null)
            {
                return container;
            }

            int numOfAccessRights = copyAccessRightRelation.Count;
            WMObject currAccessRightRelationItem = null;
            for (int i = 0; i < numOfAccessRights; i++)
            {
                currAccessRightRelationItem = copyAccessRightRelation.Item(i);
                object currEntityFlagsValue = currAccessRightRelationItem.GetVariableValue("dwFlags");
                if (currEntityFlagsValue != null)
                {
                    WMAccessRightFlag currEntityFlags = (WMAccessRightFlag)Convert.ToInt32(currEntityFlagsValue);
                    if (currEntityFlags != WMAccessRightFlag.DisableBranch)
                    {
                        WMObjectRelation userOrGroupRelation = currAccessRightRelationItem.GetWMObjectRelationByName("CopyAccessRightUserOrGroup");
                        if (userOrGroupRelation != null)
                        {
                            WMObject userOrGroup = userOrGroupRelation.Item(0);
                            WMEntity userOrGroupEntity = userOrGroup.aWMEntity;
                            int userOrGroupGlobalFlags = Convert.ToInt32(userOrGroup.GetVariableValue("dwFlags"));
                            if (((userOrGroupEntity != WMEntity.ENTITY_WMGROUP) || ((userOrGroupGlobalFlags & WMGroupTypeInactive) <= 0)) &&
                                ((userOrGroupEntity != WMEntity.ENTITY_WMUSER) || ((userOrGroupGlobalFlags & WMUserTypeInactive) <= 0)))
                            {
                                object dwAccessRight = currAccessRightRelationItem.GetVariableValue("dwAccessRight");
                                if (dwAccessRight != null)
                                {
                                    WSAccessRights currAccessRight;
                                    // The unboxing cast throws InvalidCastException when the
                                    // stored value is not boxed as the enum or its underlying
                                    // type; that entry is logged and the loop moves on to the next
                                    // one.
                                    try
                                    {
                                        currAccessRight = (WSAccessRights)dwAccessRight;
                                    }
                                    catch (Exception ex)
                                    {
                                        GlobalLog.Logger.WriteError(ex);
                                        continue;
                                    }
                                    object dwUserOrGroupId = currAccessRightRelationItem.GetVariableValue("dwUserOrGroupID");
                                    if (dwUserOrGroupId != null)
                                    {
                                        long userOrGroupId = Convert.ToInt64(dwUserOrGroupId);
                                        MemberTypes memberTypesFromDb = MembersController.GetMemberTypeById(userOrGroupId);
                                        if (memberTypesFromDb == MemberTypes.User)
                                        {
                                            if (usersDict.ContainsKey(userOrGroupId))
                                            {
                                                // Entries are sorted by exact equality with
                                                // IsCopyAccessRightForFile or
                                                // IsCopyAccessRightForFolder, so a dwFlags value
                                                // equal to neither passes every filter but is added
                                                // to no collection; the update path tests these bits
                                                // with HasFlag instead.
                                                if (currEntityFlags == WMAccessRightFlag.IsCopyAccessRightForFile)
                                                {
                                                    InheritableFileMemberRights rights = new InheritableFileMemberRights { Member = usersDict[userOrGroupId] };
                                                    rights.SetRights(currAccessRight);
                                                    container.InheritableFileRights.Add(rights);
                                                }
                                                else if (currEntityFlags == WMAccessRightFlag.IsCopyAccessRightForFolder)
                                                {
                                                    InheritableDirectoryMemberRights rights = new InheritableDirectoryMemberRights { Member = usersDict[userOrGroupId] };
                                                    rights.SetRights(currAccessRight);
                                                    container.InheritableDirectoryRights.Add(rights);
                                                }
                                            }
                                        }
                                        else if (memberTypesFromDb == MemberTypes.Group)
                                        {
                                            if (groupsDict.ContainsKey(userOrGroupId))
                                            {
                                                if (currEntityFlags == WMAccessRightFlag.IsCopyAccessRightForFile)
                                                {
                                                    InheritableFileMemberRights rights = new InheritableFileMemberRights { Member = groupsDict[userOrGroupId] };
                                                    rights.SetRights(currAccessRight);
                                                    container.InheritableFileRights.Add(rights);
                                                }
                                                else if (currEntityFlags == WMAccessRightFlag.IsCopyAccessRightForFolder)
                                                {
                                                    InheritableDirectoryMemberRights rights = new InheritableDirectoryMemberRights { Member = groupsDict[userOrGroupId] };
                                                    rights.SetRights(currAccessRight);
                                                    container.InheritableDirectoryRights.Add(rights);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return container;
        }

        #endregion

        #region Add

        /// <summary>
        /// Inserts one relation entry per creatable member. Each member is found again by its
        /// domain\name string, so Domain dom and Name x are looked up as dom\x. The entry is added
        /// only when the object found has the same id as the dictionary key, so a name that
        /// resolves to another member is skipped without an error.
        /// </summary>
        protected void AddAccessRights<T>(IWMObjectRelation4 accessRightRelation, IDictionary<long, T> creatableRights) where T : IMemberRights
        {
            if (accessRightRelation == null)
            {
                throw new ArgumentNullException(nameof(accessRightRelation));
            }
            if (creatableRights == null)
            {
                throw new ArgumentNullException(nameof(creatableRights));
            }

            if (creatableRights.Count == 0)
            {
                return;
            }

            // The request connection is passed to GetUserOrGroup, which throws on a null
            // connection and reports a null session through ThrowSessionException.
            IPrinemexConnection connection = PrinemexConnectionManager.RequestConnection;
            foreach (long userOrGroupId in creatableRights.Keys)
            {
                T userOrGroupRights = creatableRights[userOrGroupId];
                if (userOrGroupRights != null)
                {
                    IMember userOrGroupMember = userOrGroupRights.Member;
                    if (userOrGroupMember != null)
                    {
                        string userOrGroupName = $@"{userOrGroupMember.Domain}\{userOrGroupMember.Name}";
                        WMObject userOrGroup = GetUserOrGroup(connection, userOrGroupName);

                        if ((userOrGroup != null) && (userOrGroup.aID == userOrGroupId))
                        {
                            AddAccessRightRelationItem(accessRightRelation, userOrGroup, userOrGroupRights);
                        }
                    }
                }
            }
        }

        #endregion

        #region Update

        protected void UpdateOrDeleteInheritableAccessRights(IWMObjectRelation4 accessRightRel,
            IDictionary<long, IInheritableFileMemberRights> updatableInheritableFileRights,
            IDictionary<long, IInheritableFileMemberRights> deletableInheritableFileRights,
            IDictionary<long, IInheritableDirectoryMemberRights> updatableInheritableDirectoryRights,
            IDictionary<long, IInheritableDirectoryMemberRights> deletableInheritableDirectoryRights)
        {
            if (accessRightRel == null)
            {
                throw new ArgumentNullException(nameof(accessRightRel));
            }
            if (updatableInheritableFileRights == null)
            {
                throw new ArgumentNullException(nameof(updatableInheritableFileRights));
            }
            if (deletableInheritableFileRights == null)
            {
                throw new ArgumentNullException(nameof(deletableInheritableFileRights));
            }
            if (updatableInheritableDirectoryRights == null)
            {
                throw new ArgumentNullException(nameof(updatableInheritableDirectoryRights));
            }
            if (deletableInheritableDirectoryRights == null)
            {
                throw new ArgumentNullException(nameof(deletableInheritableDirectoryRights));
            }

            if ((updatableInheritableFileRights.Count == 0) && (deletableInheritableFileRights.Count == 0)
                && (updatableInheritableDirectoryRights.Count == 0) && (deletableInheritableDirectoryRights.Count == 0))
            {
                return;
            }

            InheritableRightTypes inheritableRightType;
            // Walking backwards keeps the indices of not-yet-visited entries stable if a deletion
            // removes an entry from the relation.
            for (int i = accessRightRel.Count - 1; i >= 0; i--)
            {
                inheritableRightType = InheritableRightTypes.None;
                WMObject accessRightRelationItem = accessRightRel.Item(i);
                object currEntityFlagsValue = accessRightRelationItem.GetVariableValue("dwFlags");
                if (currEntityFlagsValue != null)
                {
                    WMAccessRightFlag currEntityFlags = (WMAccessRightFlag)Convert.ToInt32(currEntityFlagsValue);
                    if (!IsAccessRightDisabled(currEntityFlags))
                    {
                        object dwUserOrGroupId = accessRightRelationItem.GetVariableValue("dwUserOrGroupID");
                        if (dwUserOrGroupId != null)
                        {
                            long userOrGroupId = Convert.ToInt64(dwUserOrGroupId);

                            // The file bit is tested first, so an entry carrying both copy-right
                            // bits is handled only as a file entry; an entry with neither bit is
                            // skipped.
                            if (currEntityFlags.HasFlag(WMAccessRightFlag.IsCopyAccessRightForFile))
                            {
                                inheritableRightType = InheritableRightTypes.File;
                                if (!updatableInheritableFileRights.ContainsKey(userOrGroupId) && !deletableInheritableFileRights.ContainsKey(userOrGroupId))
                                {
                                    continue;
                                }
                            }
                            else if (currEntityFlags.HasFlag(WMAccessRightFlag.IsCopyAccessRightForFolder))
                            {
                                inheritableRightType = InheritableRightTypes.Directory;
                                if (!updatableInheritableDirectoryRights.ContainsKey(userOrGroupId) && !deletableInheritableDirectoryRights.ContainsKey(userOrGroupId))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }

                            WMObjectRelation userOrGroupRelation = accessRightRelationItem.GetWMObjectRelationByName("CopyAccessRightUserOrGroup");
                            if (userOrGroupRelation != null)
                            {
                                WMObject userOrGroup = userOrGroupRelation.Item(0);
                                WMEntity userOrGroupEntity = userOrGroup.aWMEntity;
                                // Here the member's dwFlags must be present, so an entry whose
                                // member lacks it is left alone; the readers instead treat a
                                // missing value as 0 and include the entry.
                                object currUserOrGroupFlagsValue = userOrGroup.GetVariableValue("dwFlags");
                                if (currUserOrGroupFlagsValue != null)
                                {
                                    int userOrGroupGlobalFlags = Convert.ToInt32(currUserOrGroupFlagsValue);
                                    if (!IsUserOrGroupInactive(userOrGroupEntity, userOrGroupGlobalFlags))
                                    {
                                        if (inheritableRightType == InheritableRightTypes.File)
                                        {
                                            if (updatableInheritableFileRights.ContainsKey(userOrGroupId))
                                            {
                                                object currAccessRightValue = accessRightRelationItem.GetVariableValue("dwAccessRight");
                                                if (currAccessRightValue == null)
                                                {
                                                    // A missing dwAccessRight returns from the whole
                                                    // method, so the entries at lower indices are not
                                                    // processed at all.
                                                    return;
                                                }

                                                WSAccessRights currAccessRight = (WSAccessRights)Convert.ToInt32(currAccessRightValue);
                                                // The copy-right bit is ORed into the current value,
                                                // so the negated value sent by
                                                // UpdateAccessRightRelationItem covers that bit
                                                // together with the stored rights.
                                                currAccessRight |= WSAccessRights.CopyRightForFile;

                                                UpdateAccessRightRelationItem(accessRightRel, accessRightRelationItem, userOrGroup, currAccessRight, updatableInheritableFileRights[userOrGroupId]);
                                            }
                                            else if (deletableInheritableFileRights.ContainsKey(userOrGroupId))
                                            {
                                                DeleteAccessRightRelationItem(accessRightRel, userOrGroup, WSAccessRights.CopyRightForFile);
                                            }
                                        }
                                        else if (inheritableRightType == InheritableRightTypes.Directory)
                                        {
                                            if (updatableInheritableDirectoryRights.ContainsKey(userOrGroupId))
                                            {
                                                object currAccessRightValue = accessRightRelationItem.GetVariableValue("dwAccessRight");
                                                if (currAccessRightValue == null)
                                                {
                                                    return;
                                                }

                                                WSAccessRights currAccessRight = (WSAccessRights)Convert.ToInt32(currAccessRightValue);
                                                currAccessRight |= WSAccessRights.CopyRightForFolder;

                                                UpdateAccessRightRelationItem(accessRightRel, accessRightRelationItem, userOrGroup, currAccessRight, updatableInheritableDirectoryRights[userOrGroupId]);
                                            }
                                            else if (deletableInheritableDirectoryRights.ContainsKey(userOrGroupId))
                                            {
                                                DeleteAccessRightRelationItem(accessRightRel, userOrGroup, WSAccessRights.CopyRightForFolder);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the given relation backwards. For each listed, enabled entry backed by an active
        /// user or group, it replaces the entry's rights when the id is updatable, or deletes the
        /// entry when the id is only deletable. Entries with missing flags, no
        /// AccessRightUserOrGroup relation, a member without dwFlags or an inactive member are left
        /// as they are. It returns at once when both dictionaries are empty.
        /// </summary>
        protected void UpdateOrDeleteAccessRights<T>(IWMObjectRelation4 accessRightRel, IDictionary<long, T> updatableRights, IDictionary<long, T> deletableRights)
            where T : IMemberRights
        {
            if (accessRightRel == null)
            {
                throw new ArgumentNullException("accessRightRelation");
            }
            if (updatableRights == null)
            {
                throw new ArgumentNullException(nameof(updatableRights));
            }
            if (deletableRights == null)
            {
                throw new ArgumentNullException(nameof(deletableRights));
            }

            if ((updatableRights.Count == 0) && (deletableRights.Count == 0))
            {
                return;
            }

            for (int i = accessRightRel.Count - 1; i >= 0; i--)
            {
                WMObject accessRightRelationItem = accessRightRel.Item(i);
                object dwUserOrGroupId = accessRightRelationItem.GetVariableValue("dwUserOrGroupID");
                if (dwUserOrGroupId != null)
                {
                    long userOrGroupId = Convert.ToInt64(dwUserOrGroupId);
                    // The id is tested before the flags and member lookups, so entries for members
                    // that are not listed cost only one variable read.
                    if ((updatableRights.ContainsKey(userOrGroupId)) || (deletableRights.ContainsKey(userOrGroupId)))
                    {
                        object currEntityFlagsValue = accessRightRelationItem.GetVariableValue("dwFlags");
                        if (currEntityFlagsValue != null)
                        {
                            WMAccessRightFlag currEntityFlags = (WMAccessRightFlag)Convert.ToInt32(currEntityFlagsValue);
                            if (!IsAccessRightDisabled(currEntityFlags))
                            {
                                WMObjectRelation userOrGroupRelation = accessRightRelationItem.GetWMObjectRelationByName("AccessRightUserOrGroup");
                                if (userOrGroupRelation != null)
                                {
                                    WMObject userOrGroup = userOrGroupRelation.Item(0);
                                    WMEntity userOrGroupEntity = userOrGroup.aWMEntity;
                                    object currUserOrGroupFlagsValue = userOrGroup.GetVariableValue("dwFlags");
                                    if (currUserOrGroupFlagsValue != null)
                                    {
                                        int userOrGroupGlobalFlags = Convert.ToInt32(currUserOrGroupFlagsValue);
                                        if (!IsUserOrGroupInactive(userOrGroupEntity, userOrGroupGlobalFlags))
                                        {
                                            if (updatableRights.ContainsKey(userOrGroupId))
                                            {
                                                object currAccessRightValue = accessRightRelationItem.GetVariableValue("dwAccessRight");
                                                if (currAccessRightValue == null)
                                                {
                                                    // As in the inheritable walk, a missing
                                                    // dwAccessRight ends the whole method rather than
                                                    // skipping just this entry.
                                                    return;
                                                }

                                                WSAccessRights currAccessRight = (WSAccessRights)Convert.ToInt32(currAccessRightValue);
                                                UpdateAccessRightRelationItem(accessRightRel, accessRightRelationItem, userOrGroup, currAccessRight, updatableRights[userOrGroupId]);
                                            }
                                            else if (deletableRights.ContainsKey(userOrGroupId))
                                            {
                                                DeleteAccessRightRelationItem(accessRightRel, userOrGroup);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region AccessRight-Relation

        /// <summary>
        /// The stored value is IsValidEntry ORed with the member's converted rights, passed to
        /// Insert2 as an int.
        /// </summary>
        protected void AddAccessRightRelationItem<T>(IWMObjectRelation4 accessRightRelation, WMObject userOrGroup, T memberRights) where T : IMemberRights
        {
            WSAccessRights accessRights = WSAccessRights.IsValidEntry;
            accessRights |= memberRights.ConvertToWSAccessRights();
            accessRightRelation.Insert2(userOrGroup, (int)accessRights);
        }

        /// <summary>
        /// The default None sends 0 as the flags to Delete2; the inheritable path sends a single
        /// copy-right flag instead.
        /// </summary>
        protected void DeleteAccessRightRelationItem(IWMObjectRelation4 accessRightRelation, WMObject userOrGroup, WSAccessRights flagsToDelete = WSAccessRights.None)
        {
            accessRightRelation.Delete2(userOrGroup, (int)flagsToDelete);
        }

        /// <summary>
        /// Rewrites an entry with two Update2 calls: first with the current value negated, then
        /// with IsValidEntry ORed with the new rights. Example: a current value of 5 is sent as -5,
        /// and new rights that convert to 2 are sent as IsValidEntry | 2. A null newMemberRights
        /// throws before either call.
        /// </summary>
        protected void UpdateAccessRightRelationItem<T>(IWMObjectRelation4 accessRightRelation, WMObject accessRightRelationItem, WMObject userOrGroup, WSAccessRights currentAccesRights, T newMemberRights)
            where T : IMemberRights
        {
            if (newMemberRights == null)
            {
                throw new ArgumentNullException(nameof(newMemberRights));
            }

            if (newMemberRights != null)
            {
                accessRightRelation.Update2(userOrGroup, (int)currentAccesRights * -1); //remove current rights

                WSAccessRights accessRights = WSAccessRights.IsValidEntry;
                accessRights |= newMemberRights.ConvertToWSAccessRights();

                accessRightRelation.Update2(userOrGroup, (int)accessRights); //add new rights
            }
        }

        /// <summary>
        /// Looks the member up by id when the id is positive, otherwise by type, name and domain
        /// when the type is known and the name is non-empty; any other member yields null. A found
        /// member is cloned, so the cast throws InvalidCastException if the controller's member
        /// does not implement ICloneable, and callers receive their own object.
        /// </summary>
        protected IMember GetMemberFromMembersController(IMember member)
        {
            IMember membersControllerMember = null;

            if (member == null)
            {
                return membersControllerMember;
            }

            if (member.Id > 0)
            {
                membersControllerMember = MembersController.GetMember(member.Id);
            }
            else if ((member.MemberType != MemberTypes.Unknown) && (!string.IsNullOrEmpty(member.Name)))
            {
                membersControllerMember = MembersController.GetMember(member.MemberType, member.Name, member.Domain);
            }

            if (membersControllerMember == null)
            {
                return null;
            }

            return ((ICloneable)membersControllerMember).Clone() as IMember;
        }

        protected string GetCopyRightRelationNameByEntity(Objects.Entity entity)
        {
            switch (entity)
            {
                case Objects.Entity.File:
                    return "CopyRight";
                case Objects.Entity.Folder:
                    return "CopyRight";
                default:
                    throw new Exception("The given entity is not supported.");
            }
        }

        /// <summary>
        /// Archives, files, folders and search filters all map to the same relation name; any other
        /// entity throws a plain Exception, stopping the calling read or update.
        /// </summary>
        protected string GetAccessRightRelationNameByEntity(Objects.Entity entity)
        {
            switch (entity)
            {
                case Objects.Entity.Archive:
                    return "AccessRight";
                case Objects.Entity.File:
                    return "AccessRight";
                case Objects.Entity.Folder:
                    return "AccessRight";
                case Objects.Entity.SearchFilter:
                    return "AccessRight";
                default:
                    throw new Exception("The given entity is not supported.");
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
