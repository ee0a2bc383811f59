// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// the one object class behind WMObject / IWMObject..IWMObject7. It stands in front of any record of the store (document, directory, object type, attribute, user, group,
// history entry, access right) and works on it under the session's user.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PRINEMEXLib.Server
{
    /// <summary>
    /// Wraps one record of an in-memory store for a session and runs each public member's body
    /// through the session's Run helper. Changing a document or directory needs a lock owned by the
    /// session's user. LockFor and LockRights take or widen that lock after CheckEdit weighs other
    /// users' locks, check-outs, work locks, archiving and rights. SetValues and aObjectType queue
    /// new values and a new type in the lock. Save, Save2 or an intermediate SetValues then call
    /// Commit, which applies the queued values, type and content, sets check-in, check-out or
    /// work-lock state from the lock mode and adds a history entry.
    /// </summary>
    internal sealed class ObjectImpl : WMObject
    {
        private const int RightRead = 0x1;
        private const int RightWrite = 0x2;
        private const int RightAdmin = 0x4;
        private const int RightsLock = 32;
        private const int HistoryLock = (int)WMConstLocking.wmLockingCreateHistory;

        private readonly Session session;

        public ObjectImpl(Session session, Item item)
        {
            this.session = session;
            this.Item = item;
        }

        private enum EditCheck
        {
            Ok,
            NotApplicable,
            LockedByOther,
            Denied
        }

        public Item Item { get; private set; }

        private UserDef User
        {
            get { return this.session.User; }
        }

        private Store Store
        {
            get { return Store.Instance; }
        }

        #region Properties

        public int aID
        {
            get { return this.Run(() => (int)this.Item.Id); }
        }

        public long aIDEx64
        {
            get { return this.Run(() => this.Item.Id); }
        }

        public string aName
        {
            get { return this.Run(() => this.Item.Name); }
        }

        public WMEntity aWMEntity
        {
            get { return this.Run(() => this.Item.Entity); }
        }

        public int aWMObjectStatus
        {
            get { return this.Run(() => this.Item.Status); }
        }

        public string aPath
        {
            get
            {
                return this.Run(() => this.Item.Path);
            }

            set
            {
                this.Run(() => this.Move(this.LiveFs(), value));
            }
        }

        public WMObject aObjectType
        {
            get
            {
                return this.Run(() =>
                {
                    var node = this.Item as FsNode;
                    return node == null ? null : this.session.Wrap(node.VisibleType(this.User.Id));
                });
            }

            set
            {
                this.Run(() =>
                {
                    FsNode node = this.LiveFs();
                    var impl = value as ObjectImpl;
                    var type = impl == null ? null : impl.Item as TypeDef;
                    if (type == null)
                    {
                        throw Errors.Com(Errors.InvalidObjectType, "aObjectType: the value is not an object type.");
                    }

                    this.ChangeType(node, type);
                });
            }
        }

        public bool aTypeChangeable
        {
            get
            {
                return this.Run(() =>
                {
                    var node = this.Item as FsNode;
                    return node != null && !node.Deleted && !node.IsRoot && !node.IsStub && !node.Archived && !node.Detached;
                });
            }
        }

        public bool aLocked
        {
            get
            {
                return this.Run(() =>
                {
                    var node = this.Item as FsNode;
                    return node != null && node.IsOwnedBy(this.User.Id);
                });
            }
        }

        public WMObjects aVersions
        {
            get
            {
                return this.Run(() =>
                {
                    FsNode node = this.LiveFs();
                    IEnumerable<FsNode> versions = node.Family == null
                        ? (IEnumerable<FsNode>)new[] { node }
                        : node.Family.Members.Where(m => !m.Deleted).OrderBy(m => m.VersionNumber);
                    return (WMObjects)new ObjectsImpl(this.session, versions);
                });
            }
        }

        public WMObjects aHistory
        {
            get { return this.Run(() => (WMObjects)new ObjectsImpl(this.session, this.Fs().History)); }
        }

        public IWMLifeCycle aWMLifeCycle
        {
            get { return this.Run(() => (IWMLifeCycle)new LifeCycleImpl(this.session, this.Fs())); }
        }

        #endregion

        #region Locking

        public bool LockFor(int locking)
        {
            return this.Run(() =>
            {
                FsNode node = this.LiveFs();
                string reason;
                switch (this.CheckEdit(node, locking, out reason))
                {
                    case EditCheck.LockedByOther:
                        throw Errors.Com(Errors.AlreadyLocked, "LockFor: " + reason);
                    case EditCheck.Denied:
                        throw Errors.Com(Errors.AccessDenied, "LockFor: " + reason);
                    case EditCheck.NotApplicable:
                        return false;
                }

                if (locking == 0)
                {
                    return true;
                }

                if (node.Lock == null)
                {
                    node.Lock = new LockInfo { Owner = this.User, Mode = locking, Since = DateTime.Now };
                }
                else
                {
                    node.Lock.Mode |= locking;
                }

                return true;
            });
        }

        public bool IsLockedFor(bool groupBelongs, int locking)
        {
            return this.Run(() =>
            {
                var node = this.Item as FsNode;
                if (node == null)
                {
                    return false;
                }

                if (node.IsOwnedBy(this.User.Id) && (locking == 0 || (node.Lock.Mode & locking) != 0))
                {
                    return true;
                }

                if ((locking & (int)WMConstLocking.wmLockingWorkLockSet) != 0 && node.WorkLockedBy == this.User)
                {
                    return true;
                }

                return (locking & (int)WMConstLocking.wmLockingCheckOut) != 0 && node.CheckedOutBy == this.User;
            });
        }

        public bool IsEditableFor(int locking)
        {
            return this.Run(() =>
            {
                var node = this.Item as FsNode;
                string reason;
                return node != null && !node.Deleted && this.CheckEdit(node, locking, out reason) == EditCheck.Ok;
            });
        }

        public void unlock()
        {
            this.Run(() =>
            {
                var node = this.Item as FsNode;
                if (node != null && node.IsOwnedBy(this.User.Id))
                {
                    node.Lock = null;
                }
            });
        }

        public bool LockRights()
        {
            return this.Run(() =>
            {
                FsNode node = this.LiveFs();
                string reason;
                if (this.CheckEdit(node, RightsLock, out reason) != EditCheck.Ok)
                {
                    return false;
                }

                if (node.Lock == null)
                {
                    node.Lock = new LockInfo { Owner = this.User, Mode = RightsLock, Since = DateTime.Now };
                }
                else
                {
                    node.Lock.Mode |= RightsLock;
                }

                return true;
            });
        }

        private EditCheck CheckEdit(FsNode node, int locking, out string reason)
        {
            reason = null;
            if (node.IsRoot && locking != 0 && locking != RightsLock && locking != HistoryLock)
            {
                reason = "the root folder cannot be edited.";
                return EditCheck.NotApplicable;
            }

            bool historyOnly = locking == HistoryLock;
            if (node.Lock != null && node.Lock.Owner != this.User)
            {
                reason = "the object '" + node.Path + "' is locked by " + node.Lock.Owner.Name + ".";
                return EditCheck.LockedByOther;
            }

            if (!historyOnly && node.CheckedOutBy != null && node.CheckedOutBy != this.User)
            {
                reason = "the object '" + node.Path + "' is checked out by " + node.CheckedOutBy.Name + ".";
                return EditCheck.LockedByOther;
            }

            if (!historyOnly && node.WorkLockedBy != null && node.WorkLockedBy != this.User)
            {
                reason = "the object '" + node.Path + "' is work-locked by " + node.WorkLockedBy.Name + ".";
                return EditCheck.LockedByOther;
            }

            bool isDocument = node.Kind == WMEntity.Document;
            if ((locking & (int)WMConstLocking.wmLockingCheckIn) != 0 && node.CheckedOutBy != this.User)
            {
                reason = "the object '" + node.Path + "' is not checked out.";
                return EditCheck.NotApplicable;
            }

            if ((locking & (int)WMConstLocking.wmLockingUndoCheckOut) != 0 && node.CheckedOutBy != this.User && node.WorkLockedBy != this.User)
            {
                reason = "the object '" + node.Path + "' is neither checked out nor work-locked.";
                return EditCheck.NotApplicable;
            }

            if ((locking & (int)WMConstLocking.wmLockingCheckOut) != 0 && (!isDocument || node.CheckedOutBy != null || node.WorkLockedBy != null))
            {
                reason = "the object '" + node.Path + "' cannot be checked out.";
                return EditCheck.NotApplicable;
            }

            if ((locking & (int)WMConstLocking.wmLockingWorkLockSet) != 0 && (node.CheckedOutBy != null || node.WorkLockedBy != null))
            {
                reason = "the object '" + node.Path + "' cannot be work-locked.";
                return EditCheck.NotApplicable;
            }

            if ((locking & (int)WMConstLocking.wmLockingArchive) != 0 && (!isDocument || node.Archived))
            {
                reason = "the object '" + node.Path + "' cannot be archived.";
                return EditCheck.NotApplicable;
            }

            if (node.Archived && !historyOnly && locking != RightsLock && locking != 0 && (locking & (int)WMConstLocking.wmLockingArchive) == 0)
            {
                reason = "the object '" + node.Path + "' is archived.";
                return EditCheck.NotApplicable;
            }

            int needed = historyOnly ? RightRead : locking == RightsLock ? RightAdmin : locking == 0 ? 0 : RightWrite;
            if (needed != 0 && (this.Store.RightsOf(node, this.User) & needed) == 0)
            {
                reason = "the user " + this.User.Name + " lacks the rights on '" + node.Path + "'.";
                return EditCheck.Denied;
            }

            return EditCheck.Ok;
        }

        private void RequireOwnLock(FsNode node, string method)
        {
            if (!node.IsOwnedBy(this.User.Id))
            {
                if (node.Lock != null)
                {
                    throw Errors.Com(Errors.AlreadyLocked, method + ": the object '" + node.Path + "' is locked by " + node.Lock.Owner.Name + ".");
                }

                throw Errors.Com(Errors.ComponentNotLocked, method + ": the object '" + node.Path + "' is not locked.");
            }
        }

        #endregion

        #region Saving and changing

        public void Save()
        {
            this.Run(() =>
            {
                FsNode node = this.LiveFs();
                this.RequireOwnLock(node, "Save");
                this.Commit(node, null, string.Empty);
            });
        }

        public void Save2(bool createVersion, string action, string comment)
        {
            this.Run(() =>
            {
                FsNode node = this.LiveFs();
                this.RequireOwnLock(node, "Save2");
                if (createVersion && node.Kind == WMEntity.Document)
                {
                    this.MakeVersion(node);
                }

                this.Commit(node, string.IsNullOrEmpty(action) ? null : action, comment);
            });
        }

        /// <summary>Applies the changes made under the lock, and the state the lock's mode asks for.</summary>
        private void Commit(FsNode node, string action, string comment)
        {
            LockInfo lockInfo = node.Lock;
            bool changed = lockInfo.HasChanges;
            if (lockInfo.PendingType != null)
            {
                node.Type = lockInfo.PendingType;
            }

            foreach (var pair in lockInfo.PendingValues)
            {
                if (pair.Value == null)
                {
                    node.Values.Remove(pair.Key);
                }
                else
                {
                    node.Values[pair.Key] = pair.Value;
                }
            }

            if (lockInfo.PendingContent != null)
            {
                node.Content = lockInfo.PendingContent;
            }

            lockInfo.PendingValues.Clear();
            lockInfo.PendingContent = null;
            lockInfo.PendingType = null;

            int mode = lockInfo.Mode == int.MaxValue ? 0 : lockInfo.Mode;
            string stateAction = null;
            if ((mode & (int)WMConstLocking.wmLockingCheckIn) != 0 && node.CheckedOutBy == this.User)
            {
                node.CheckedOutBy = null;
                if (node.WorkLockedBy == null)
                {
                    node.Backup = null;
                }

                stateAction = "CheckIn";
            }
            else if ((mode & (int)WMConstLocking.wmLockingCheckOut) != 0 && node.CheckedOutBy == null)
            {
                this.TakeBackup(node);
                node.CheckedOutBy = this.User;
                node.CheckedOutAt = DateTime.Now;
                stateAction = "CheckOut";
            }

            if ((mode & (int)WMConstLocking.wmLockingWorkLockSet) != 0 && node.WorkLockedBy == null)
            {
                this.TakeBackup(node);
                node.WorkLockedBy = this.User;
                stateAction = stateAction ?? "WorkLockSet";
            }

            node.AccessRights.RemoveAll(e => e.Rights == 0);
            node.CopyRights.RemoveAll(e => e.Rights == 0);
            if (changed)
            {
                node.Changed = DateTime.Now;
            }

            this.Store.AddHistory(node, this.User.Name, action ?? stateAction ?? (changed ? "Changed" : "Saved"), comment);
        }

        private void TakeBackup(FsNode node)
        {
            if (node.Backup == null)
            {
                node.Backup = new Backup
                {
                    Content = node.Content,
                    Type = node.Type,
                    Values = node.Values.ToDictionary(p => p.Key, p => Conv.Copy(p.Value), StringComparer.OrdinalIgnoreCase)
                };
            }
        }

        public WMObject SaveAs(string path)
        {
            return this.Run(() =>
            {
                FsNode source = this.LiveFs();
                if (source.IsRoot)
                {
                    throw Errors.Com(Errors.AccessDenied, "SaveAs: the root folder cannot be copied.");
                }

                string name;
                FsNode parent = this.Store.RequireParentFolder(path, out name);
                if (this.Store.FindChild(parent, name) != null)
                {
                    throw Errors.Com(Errors.AlreadyExists, "SaveAs: the object '" + Store.NormalizePath(path) + "' already exists.");
                }

                if ((this.Store.RightsOf(parent, this.User) & RightWrite) == 0)
                {
                    throw Errors.Com(Errors.AccessDenied, "SaveAs: no right to create objects in '" + parent.Path + "'.");
                }

                FsNode copy = source.CloneData(this.Store.NextId());
                DateTime now = DateTime.Now;
                copy.NodeName = name;
                copy.Parent = parent;
                copy.Created = now;
                copy.Changed = now;
                copy.Creator = this.User.Name;
                copy.Archived = false;
                copy.Family = new VersionFamily { Id = copy.Id };
                copy.Family.Members.Add(copy);
                this.Store.InheritRights(parent, copy);
                parent.Children.Add(copy);
                this.Store.Register(copy);
                this.Store.AddHistory(copy, this.User.Name, "Created", "Copy of " + source.Path);
                return this.session.Wrap(copy);
            });
        }

        public void Delete()
        {
            this.Run(() =>
            {
                FsNode node = this.LiveFs();
                if (node.IsRoot || node.Detached)
                {
                    throw Errors.Com(Errors.AccessDenied, "Delete: the object '" + node.Path + "' cannot be deleted.");
                }

                foreach (FsNode target in new[] { node }.Concat(this.Store.Descendants(node)))
                {
                    string reason;
                    switch (this.CheckEdit(target, RightWrite, out reason))
                    {
                        case EditCheck.LockedByOther:
                            throw Errors.Com(Errors.AlreadyLocked, "Delete: " + reason);
                        case EditCheck.Denied:
                            throw Errors.Com(Errors.AccessDenied, "Delete: " + reason);
                    }
                }

                this.Store.MarkDeleted(node);
            });
        }

        public void DeleteEx(int flags)
        {
            this.Delete();
        }

        public WMObject CreateVersion()
        {
            return this.Run(() =>
            {
                FsNode node = this.LiveFs();
                if (node.Kind != WMEntity.Document || node.IsStub || node.Detached)
                {
                    throw Errors.Com(Errors.InvalidObjectType, "CreateVersion: only the current version of a document can be versioned.");
                }

                if (node.Lock != null && node.Lock.Owner != this.User)
                {
                    throw Errors.Com(Errors.AlreadyLocked, "CreateVersion: the object '" + node.Path + "' is locked by " + node.Lock.Owner.Name + ".");
                }

                this.MakeVersion(node);
                return this.session.Wrap(node);
            });
        }

        /// <summary>Keeps the current state as an earlier version (a stub in the same folder) and counts the version up.</summary>
        private void MakeVersion(FsNode node)
        {
            FsNode earlier = node.CloneData(this.Store.NextId());
            earlier.Parent = node.Parent;
            earlier.IsStub = true;
            earlier.VersionNumber = node.VersionNumber;
            earlier.Family = node.Family;
            earlier.History.AddRange(node.History);
            node.Family.Members.Add(earlier);
            node.Parent.Children.Add(earlier);
            this.Store.Register(earlier);
            node.VersionNumber++;
            this.Store.AddHistory(node, this.User.Name, "VersionCreated", "Version " + node.VersionNumber.ToString(CultureInfo.InvariantCulture));
        }

        public void UndoCheckOut(string comment)
        {
            this.UndoCheckOut2(comment, 0);
        }

        public void UndoCheckOut2(string comment, int flags)
        {
            this.Run(() =>
            {
                FsNode node = this.LiveFs();
                this.RequireOwnLock(node, "UndoCheckOut");
                if (node.CheckedOutBy != this.User && node.WorkLockedBy != this.User)
                {
                    throw Errors.Com(Errors.ComponentNotLocked, "UndoCheckOut: the object '" + node.Path + "' is not checked out.");
                }

                bool checkedOut = node.CheckedOutBy == this.User;
                if (node.Backup != null && checkedOut)
                {
                    node.Content = node.Backup.Content;
                    node.Type = node.Backup.Type;
                    node.Values.Clear();
                    foreach (var pair in node.Backup.Values)
                    {
                        node.Values[pair.Key] = pair.Value;
                    }
                }

                node.Backup = null;
                node.CheckedOutBy = null;
                node.WorkLockedBy = null;
                node.Lock.PendingValues.Clear();
                node.Lock.PendingContent = null;
                node.Lock.PendingType = null;
                if (checkedOut)
                {
                    this.Store.AddHistory(node, this.User.Name, "UndoCheckOut", comment);
                }
            });
        }

        public void MoveToArchivePool()
        {
            this.Run(() =>
            {
                FsNode node = this.LiveFs();
                this.RequireOwnLock(node, "MoveToArchivePool");
                if (node.Kind != WMEntity.Document)
                {
                    throw Errors.Com(Errors.InvalidObjectType, "MoveToArchivePool: only documents can be archived.");
                }

                node.Archived = true;
                node.Changed = DateTime.Now;
                this.Store.AddHistory(node, this.User.Name, "Archived", string.Empty);
            });
        }

        public void AddHistory(string comment)
        {
            this.Run(() =>
            {
                FsNode node = this.LiveFs();
                this.RequireOwnLock(node, "AddHistory");
                this.Store.AddHistory(node, this.User.Name, "Comment", comment);
            });
        }

        private void Move(FsNode node, string path)
        {
            if (node.IsRoot || node.Detached)
            {
                throw Errors.Com(Errors.AccessDenied, "aPath: the object '" + node.Path + "' cannot be moved.");
            }

            this.RequireOwnLock(node, "aPath");
            string name;
            FsNode parent = this.Store.RequireParentFolder(path, out name);
            for (FsNode ancestor = parent; ancestor != null; ancestor = ancestor.Parent)
            {
                if (ancestor == node)
                {
                    throw Errors.Com(Errors.AccessDenied, "aPath: a folder cannot be moved into itself.");
                }
            }

            FsNode existing = this.Store.FindChild(parent, name);
            if (existing != null && existing != node && !node.IsStub)
            {
                throw Errors.Com(Errors.AlreadyExists, "aPath: the object '" + Store.NormalizePath(path) + "' already exists.");
            }

            if (parent != node.Parent && (this.Store.RightsOf(parent, this.User) & RightWrite) == 0)
            {
                throw Errors.Com(Errors.AccessDenied, "aPath: no right to move objects into '" + parent.Path + "'.");
            }

            string oldPath = node.Path;
            node.Parent.Children.Remove(node);
            node.Parent = parent;
            node.NodeName = name;
            parent.Children.Add(node);
            this.Store.AddHistory(node, this.User.Name, "Moved", oldPath + " -> " + node.Path);
        }

        private void ChangeType(FsNode node, TypeDef type)
        {
            this.RequireOwnLock(node, "aObjectType");
            if (type.ReferenceEntity != node.Kind)
            {
                throw Errors.Com(Errors.InvalidObjectType, "The object type '" + type.TypeName + "' does not fit the object '" + node.Path + "'.");
            }

            if (node.VisibleType(this.User.Id) != type)
            {
                node.Lock.PendingType = type;
            }
        }

        #endregion

        #region Values

        public void SetValues(string[] names, object[] values)
        {
            this.Run(() =>
            {
                FsNode node = this.LiveFs();
                names = names ?? new string[0];
                values = values ?? new object[0];
                if (names.Length != values.Length)
                {
                    throw Errors.Com(Errors.InvalidArgument, "SetValues: the names and the values differ in number.");
                }

                bool intermediate = false;
                bool createdLock = false;
                if (!node.IsOwnedBy(this.User.Id))
                {
                    if (!this.session.IntermediateSave)
                    {
                        this.RequireOwnLock(node, "SetValues");
                    }

                    this.session.IntermediateSave = false;
                    string reason;
                    switch (this.CheckEdit(node, (int)WMObjectEditMode.WMObjectEditModeEditTheIndex, out reason))
                    {
                        case EditCheck.LockedByOther:
                            throw Errors.Com(Errors.AlreadyLocked, "SetValues: " + reason);
                        case EditCheck.Denied:
                            throw Errors.Com(Errors.AccessDenied, "SetValues: " + reason);
                        case EditCheck.NotApplicable:
                            throw Errors.Com(Errors.NotEditable, "SetValues: " + reason);
                    }

                    node.Lock = new LockInfo { Owner = this.User, Mode = (int)WMObjectEditMode.WMObjectEditModeEditTheIndex, Since = DateTime.Now };
                    intermediate = true;
                    createdLock = true;
                }
                else if (this.session.IntermediateSave)
                {
                    this.session.IntermediateSave = false;
                    if (node.Lock.HasChanges)
                    {
                        throw Errors.Com(Errors.NotLocked, "SetValues: the object '" + node.Path + "' has unsaved changes that an intermediate save cannot take.");
                    }

                    intermediate = true;
                }

                try
                {
                    this.ApplyValues(node, names, values);
                    if (intermediate)
                    {
                        this.Commit(node, null, string.Empty);
                    }
                }
                finally
                {
                    if (createdLock)
                    {
                        node.Lock = null;
                    }
                }
            });
        }

        private void ApplyValues(FsNode node, string[] names, object[] values)
        {
            TypeDef newType = null;
            for (int i = 0; i < names.Length; i++)
            {
                if (string.Equals(names[i], "##ObjectTypeID##", StringComparison.OrdinalIgnoreCase))
                {
                    long typeId;
                    try
                    {
                        typeId = Convert.ToInt64(values[i], CultureInfo.InvariantCulture);
                    }
                    catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                    {
                        throw Errors.Com(Errors.InvalidObjectType, "SetValues: '" + values[i] + "' is not an object type id.");
                    }

                    newType = this.Store.Types.FirstOrDefault(t => t.Id == typeId);
                    if (newType == null)
                    {
                        throw Errors.Com(Errors.InvalidObjectType, "SetValues: no object type has the id " + typeId.ToString(CultureInfo.InvariantCulture) + ".");
                    }

                    if (newType.ReferenceEntity != node.Kind)
                    {
                        throw Errors.Com(Errors.InvalidObjectType, "SetValues: the object type '" + newType.TypeName + "' does not fit the object '" + node.Path + "'.");
                    }
                }
            }

            TypeDef type = newType ?? node.VisibleType(this.User.Id);
            string newName = null;
            var converted = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                if (string.IsNullOrEmpty(name) || string.Equals(name, "##ObjectTypeID##", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (string.Equals(name, "szLongName", StringComparison.OrdinalIgnoreCase))
                {
                    newName = Convert.ToString(values[i], CultureInfo.InvariantCulture);
                    continue;
                }

                if (Catalog.Find(Catalog.FsColumns, name) != null)
                {
                    throw Errors.Com(Errors.NotEditable, "External edit not allowed: " + name + "+?+ (a system variable)");
                }

                AttributeDef attribute = this.Store.FindAttribute(name);
                if (attribute == null)
                {
                    throw Errors.Com(Errors.UnknownAttribute, "SetValues: the variable '" + name + "' is unknown.");
                }

                TypeAttribute typeAttribute = type.FindAttribute(attribute.Column);
                if (typeAttribute == null)
                {
                    throw Errors.Com(Errors.UnknownAttribute, "SetValues: the variable '" + name + "' is not an attribute of the object type '" + type.TypeName + "'.");
                }

                if ((typeAttribute.Flags & WMTypeAttributeFlags.WMTYPEATTRIBUTE_READONLY) != 0)
                {
                    throw Errors.Com(Errors.NotEditable, "External edit not allowed: " + attribute.Column + "+?+ (read-only in " + type.TypeName + ")");
                }

                if ((typeAttribute.Flags & WMTypeAttributeFlags.WMTYPEATTRIBUTE_ONCE_EDITABLE) != 0 && node.Values.ContainsKey(attribute.Column))
                {
                    throw Errors.Com(Errors.NotEditable, "External edit not allowed: " + attribute.Column + "+?+ (editable once in " + type.TypeName + ")");
                }

                object value = Conv.ToColumnType(values[i], attribute.Type, attribute.Column);
                var text = value as string;
                if (text != null && attribute.Size > 0 && text.Length > attribute.Size)
                {
                    throw Errors.Com(Conv.TypeMismatch, "SetValues: the value of '" + attribute.Column + "' is longer than " + attribute.Size.ToString(CultureInfo.InvariantCulture) + " characters.");
                }

                var list = value as object[];
                if (list != null && attribute.Limit > 0 && list.Length > attribute.Limit)
                {
                    throw Errors.Com(Conv.TypeMismatch, "SetValues: '" + attribute.Column + "' takes at most " + attribute.Limit.ToString(CultureInfo.InvariantCulture) + " entries.");
                }

                converted[attribute.Column] = value;
            }

            if (newName != null && !string.Equals(newName, node.NodeName, StringComparison.Ordinal))
            {
                this.Move(node, (node.Parent == null ? string.Empty : node.Parent.Path) + "\\" + newName);
            }

            if (newType != null && newType != node.VisibleType(this.User.Id))
            {
                node.Lock.PendingType = newType;
            }

            foreach (var pair in converted)
            {
                node.Lock.PendingValues[pair.Key] = pair.Value;
            }
        }

        public object GetValues(object names)
        {
            return this.Run(() =>
            {
                List<string> list = NameList(names);
                var result = new object[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    object value;
                    result[i] = this.Item.TryGetValue(list[i], this.User.Id, out value) ? value : null;
                }

                return (object)result;
            });
        }

        public static List<string> NameList(object names)
        {
            if (names == null)
            {
                return new List<string>();
            }

            var single = names as string;
            if (single != null)
            {
                return new List<string> { single };
            }

            var enumerable = names as IEnumerable;
            if (enumerable == null)
            {
                throw Errors.Com(Errors.InvalidArgument, "The names must be a string or an array of strings.");
            }

            return enumerable.Cast<object>().Select(n => Convert.ToString(n, CultureInfo.InvariantCulture)).ToList();
        }

        public object GetVariableValue(string name)
        {
            return this.Run(() =>
            {
                object value;
                if (!this.Item.TryGetValue(name ?? string.Empty, this.User.Id, out value))
                {
                    throw Errors.Com(Errors.UnknownAttribute, "GetVariableValue: the variable '" + name + "' is unknown.");
                }

                return value;
            });
        }

        public IWMPropertyDescription GetPropertyDescription(string name)
        {
            return this.Run(() =>
            {
                ColumnDef column = Catalog.Find(this.Item.Columns, name);
                if (column == null && this.Item is FsNode)
                {
                    AttributeDef attribute = this.Store.FindAttribute(name);
                    column = attribute == null ? null : this.Store.ColumnOf(attribute);
                }

                if (column == null)
                {
                    throw Errors.Com(Errors.UnknownAttribute, "GetPropertyDescription: the variable '" + name + "' is unknown.");
                }

                return (IWMPropertyDescription)new PropertyDescriptionImpl(column.Type, column.Name);
            });
        }

        public WMObjectVariableNames GetVariableNames(WMAttributeTypeFlag flags, bool includeColumnName)
        {
            return this.Run(() =>
            {
                var node = this.Item as FsNode;
                IEnumerable<string> names;
                if (node == null)
                {
                    names = this.Item.Columns.Select(c => c.Name);
                }
                else
                {
                    TypeDef type = node.VisibleType(this.User.Id);
                    IEnumerable<string> system = Catalog.FsColumns.Where(c => c.Kind == 1).Select(c => c.Name);
                    IEnumerable<string> index = type == null ? Enumerable.Empty<string>() : type.Attributes.Select(a => a.Attribute.Column);
                    bool wantSystem = (flags & WMAttributeTypeFlag.WMAttrTypeFlagObject) != 0;
                    bool wantIndex = (flags & WMAttributeTypeFlag.WMAttrTypeFlagVariable) != 0 || (flags & WMAttributeTypeFlag.WMAttrTypeFlagAll) == 0;
                    names = (wantSystem ? system : Enumerable.Empty<string>()).Concat(wantIndex ? index : Enumerable.Empty<string>());
                }

                return (WMObjectVariableNames)new VariableNamesImpl(names.ToList());
            });
        }

        #endregion

        #region Navigation

        public WMObjects GetSubWMObjects(WMEntity entity, string filter)
        {
            return this.Run(() => (WMObjects)new ObjectsImpl(this.session, this.SubObjects(entity, filter, 0)));
        }

        public object GetSubWMObjects2(WMEntity entity, string filter, int flags)
        {
            return this.Run(() => (object)new ObjectsImpl(this.session, this.SubObjects(entity, filter, flags)));
        }

        public bool HasSubWMObjects(WMEntity entity)
        {
            return this.Run(() => this.SubObjects(entity, null, 0).Any());
        }

        private IEnumerable<Item> SubObjects(WMEntity entity, string filter, int flags)
        {
            var node = this.Item as FsNode;
            if (node != null)
            {
                if (node.Kind != WMEntity.Directory)
                {
                    return Enumerable.Empty<Item>();
                }

                return node.LiveChildren
                    .Where(c => entity != WMEntity.Document && entity != WMEntity.Directory || c.Kind == entity)
                    .Where(c => string.IsNullOrEmpty(filter) || filter == "*" || Conv.Like(c.NodeName, filter, false))
                    .OrderBy(c => c.Kind == WMEntity.Directory ? 0 : 1)
                    .ThenBy(c => c.NodeName, StringComparer.OrdinalIgnoreCase)
                    .ThenBy(c => c.VersionNumber)
                    .Cast<Item>()
                    .ToList();
            }

            var group = this.Item as GroupDef;
            if (group != null)
            {
                IEnumerable<Item> members;
                if (entity == WMEntity.WMEntUserGroup)
                {
                    members = this.Store.SubGroups(group);
                }
                else if (flags > 0)
                {
                    members = this.Store.IndirectMembers(group);
                }
                else
                {
                    members = this.Store.DirectMembers(group);
                }

                return members.Where(m => string.IsNullOrEmpty(filter) || filter == "*" || Conv.Like(m.Name, filter, false)).ToList();
            }

            return Enumerable.Empty<Item>();
        }

        public WMObjectRelation GetWMObjectRelationByName(string name)
        {
            return this.Run(() =>
            {
                switch ((name ?? string.Empty).ToLowerInvariant())
                {
                    case "accessright":
                        return (WMObjectRelation)new RelationImpl(this.session, this.LiveFs(), false);
                    case "copyright":
                        return (WMObjectRelation)new RelationImpl(this.session, this.LiveFs(), true);
                    case "accessrightuserorgroup":
                    case "copyaccessrightuserorgroup":
                        var entry = this.Item as AccessEntry;
                        if (entry == null)
                        {
                            break;
                        }

                        return (WMObjectRelation)new RelationImpl(this.session, new[] { entry.Member });
                    case "groups":
                        var user = this.Item as UserDef;
                        if (user != null)
                        {
                            return (WMObjectRelation)new RelationImpl(this.session, user.Groups);
                        }

                        var group = this.Item as GroupDef;
                        if (group != null)
                        {
                            return (WMObjectRelation)new RelationImpl(this.session, group.MemberOf);
                        }

                        break;
                }

                throw Errors.Com(Errors.ObjectNotFound, "GetWMObjectRelationByName: the object '" + this.Item.Name + "' has no relation '" + name + "'.");
            });
        }

        #endregion

        #region Other

        public int GetAccessRights(int flags, object userOrGroup)
        {
            return this.Run(() =>
            {
                var node = this.Item as FsNode;
                if (node == null)
                {
                    return 0x1FF;
                }

                var other = userOrGroup as ObjectImpl;
                var user = other == null ? this.User : other.Item as UserDef ?? this.User;
                return this.Store.RightsOf(node, user);
            });
        }

        public WMStream OpenStream(string name, WMObjectStreamOpenMode mode)
        {
            return this.Run(() =>
            {
                FsNode node = this.LiveFs();
                if (node.Kind != WMEntity.Document || !string.Equals(name, "BinaryObject", StringComparison.OrdinalIgnoreCase))
                {
                    throw Errors.Com(Errors.ObjectNotFound, "OpenStream: the object '" + node.Path + "' has no stream '" + name + "'.");
                }

                bool write = mode != WMObjectStreamOpenMode.WM_STREAM_READ;
                if (write)
                {
                    this.RequireOwnLock(node, "OpenStream");
                }
                else if ((this.Store.RightsOf(node, this.User) & RightRead) == 0)
                {
                    throw Errors.Com(Errors.AccessDenied, "OpenStream: no right to read '" + node.Path + "'.");
                }

                return (WMStream)new StreamImpl(this.session, node, write);
            });
        }

        #endregion

        #region Helpers

        private T Run<T>(Func<T> body)
        {
            return this.session.Run(body);
        }

        private void Run(Action body)
        {
            this.session.Run(body);
        }

        private void RequireAlive()
        {
            if (this.Item.IsDeleted)
            {
                throw Errors.Com(Errors.NoObjects, "Object was deleted.");
            }
        }

        /// <summary>The document or directory, for calls that change it or walk from it (a deleted one throws).</summary>
        private FsNode LiveFs()
        {
            this.RequireAlive();
            return this.Fs();
        }

        private FsNode Fs()
        {
            var node = this.Item as FsNode;
            if (node == null)
            {
                throw Errors.Com(Errors.NotImplemented, "The call is only possible on documents and directories, not on " + this.Item.Entity + ".");
            }

            return node;
        }

        #endregion
    }

    internal sealed class PropertyDescriptionImpl : IWMPropertyDescription
    {
        public PropertyDescriptionImpl(WMObjectVariableValueType type, string column)
        {
            this.aVariableValueType = type;
            this.aColumnName = column;
        }

        public WMObjectVariableValueType aVariableValueType { get; private set; }

        public string aColumnName { get; private set; }
    }

    internal sealed class VariableNamesImpl : WMObjectVariableNames
    {
        private readonly List<string> names;

        public VariableNamesImpl(List<string> names)
        {
            this.names = names;
        }

        public int Count
        {
            get { return this.names.Count; }
        }

        public string Item(int index)
        {
            if (index < 0 || index >= this.names.Count)
            {
                throw Errors.Com(Errors.InvalidArgument, "Item: the index is out of range.");
            }

            return this.names[index];
        }
    }
}
