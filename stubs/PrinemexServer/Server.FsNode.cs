// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// a document or directory of the folder tree.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRINEMEXLib.Server
{
    /// <summary>The session lock on an object, with the changes made under it and not yet saved.</summary>
    internal sealed class LockInfo
    {
        public UserDef Owner { get; set; }

        public int Mode { get; set; }

        public DateTime Since { get; set; }

        public Dictionary<string, object> PendingValues { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public byte[] PendingContent { get; set; }

        public TypeDef PendingType { get; set; }

        public bool HasChanges
        {
            get { return this.PendingValues.Count > 0 || this.PendingContent != null || this.PendingType != null; }
        }
    }

    /// <summary>The versions of one document.</summary>
    internal sealed class VersionFamily
    {
        public long Id { get; set; }

        public List<FsNode> Members { get; } = new List<FsNode>();
    }

    /// <summary>Content, index values and type kept aside when a document is checked out or work-locked.</summary>
    internal sealed class Backup
    {
        public byte[] Content { get; set; }

        public Dictionary<string, object> Values { get; set; }

        public TypeDef Type { get; set; }
    }

    internal sealed class FsNode : Item
    {
        public WMEntity Kind { get; set; }

        public string NodeName { get; set; }

        public FsNode Parent { get; set; }

        public List<FsNode> Children { get; } = new List<FsNode>();

        public TypeDef Type { get; set; }

        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public byte[] Content { get; set; } = new byte[0];

        public VersionFamily Family { get; set; }

        public int VersionNumber { get; set; } = 1;

        /// <summary>An earlier version of a document (status WMObjectStatusStubPart).</summary>
        public bool IsStub { get; set; }

        /// <summary>Kept outside the tree (thumbnails): found by path only.</summary>
        public bool Detached { get; set; }

        public DateTime Created { get; set; }

        public DateTime Changed { get; set; }

        public string Creator { get; set; }

        public List<HistoryEntry> History { get; } = new List<HistoryEntry>();

        public List<AccessEntry> AccessRights { get; } = new List<AccessEntry>();

        public List<AccessEntry> CopyRights { get; } = new List<AccessEntry>();

        public LockInfo Lock { get; set; }

        public UserDef CheckedOutBy { get; set; }

        public DateTime CheckedOutAt { get; set; }

        public UserDef WorkLockedBy { get; set; }

        public Backup Backup { get; set; }

        public bool Archived { get; set; }

        public bool Deleted { get; set; }

        public string DetachedPath { get; set; }

        public override WMEntity Entity
        {
            get { return this.Kind; }
        }

        public override string Name
        {
            get { return this.NodeName; }
        }

        public bool IsRoot
        {
            get { return this.Parent == null && !this.Detached && !this.IsStubOrphan; }
        }

        /// <summary>A version whose folder was deleted keeps no parent.</summary>
        public bool IsStubOrphan { get; set; }

        public override string Path
        {
            get
            {
                if (this.Detached)
                {
                    return this.DetachedPath;
                }

                if (this.Parent == null)
                {
                    return "\\";
                }

                string parentPath = this.Parent.Path;
                return parentPath.EndsWith("\\", StringComparison.Ordinal) ? parentPath + this.NodeName : parentPath + "\\" + this.NodeName;
            }
        }

        public string Location
        {
            get { return this.Parent == null ? string.Empty : this.Parent.Path; }
        }

        public override bool IsDeleted
        {
            get { return this.Deleted; }
        }

        public override int Status
        {
            get
            {
                var status = WMObjectStatus.WMObjectStatusNone;
                if (this.IsStub)
                {
                    status |= WMObjectStatus.WMObjectStatusStubPart;
                }

                if (this.Archived)
                {
                    status |= WMObjectStatus.WMOBJ_STATUS_LIFECYCLE_ARCHIVED;
                }

                return (int)status;
            }
        }

        public override IEnumerable<ColumnDef> Columns
        {
            get
            {
                return Catalog.FsColumns.Concat(this.Type == null
                    ? Enumerable.Empty<ColumnDef>()
                    : this.Type.Attributes.Select(a => Store.Instance.ColumnOf(a.Attribute)));
            }
        }

        public bool IsOwnedBy(long userId)
        {
            return this.Lock != null && this.Lock.Owner.Id == userId;
        }

        public TypeDef VisibleType(long viewerId)
        {
            return this.IsOwnedBy(viewerId) && this.Lock.PendingType != null ? this.Lock.PendingType : this.Type;
        }

        public byte[] VisibleContent(long viewerId)
        {
            return this.IsOwnedBy(viewerId) && this.Lock.PendingContent != null ? this.Lock.PendingContent : this.Content;
        }

        public IEnumerable<FsNode> LiveChildren
        {
            get { return this.Children.Where(c => !c.Deleted); }
        }

        public override bool TryGetValue(string column, long viewerId, out object value)
        {
            TypeDef type = this.VisibleType(viewerId);
            switch (column.ToLowerInvariant())
            {
                case "dwdocid":
                case "dwnodeleafid":
                    value = this.Id;
                    return true;
                case "dwcatalogid":
                    value = (int)this.Kind;
                    return true;
                case "szlongname":
                    value = this.NodeName;
                    return true;
                case "szupperlongname":
                    value = this.NodeName.ToUpperInvariant();
                    return true;
                case "szfile_ext":
                    value = this.Kind == WMEntity.Document ? System.IO.Path.GetExtension(this.NodeName).TrimStart('.').ToUpperInvariant() : string.Empty;
                    return true;
                case "szpath":
                    value = this.Location;
                    return true;
                case "##objectpath##":
                    value = this.Path;
                    return true;
                case "szkey":
                    value = string.Empty;
                    return true;
                case "dwobjecttypeid":
                    value = type == null ? 0 : (int)type.Id;
                    return true;
                case "##objecttypename##":
                    value = type == null ? string.Empty : type.TypeName;
                    return true;
                case "##objecttypenametranslation##":
                    value = type == null ? string.Empty : type.DisplayName ?? type.TypeName;
                    return true;
                case "##objectstatus##":
                    value = this.Status;
                    return true;
                case "dwversionid":
                    value = this.Family == null ? this.Id : this.Family.Id;
                    return true;
                case "dwversionnumber":
                    value = this.VersionNumber;
                    return true;
                case "szcreatorname":
                case "##ownername##":
                    value = this.Creator ?? string.Empty;
                    return true;
                case "dwsize":
                    value = (long)this.VisibleContent(viewerId).Length;
                    return true;
                case "deccreationtime":
                    value = this.Created;
                    return true;
                case "decchangedtime":
                    value = this.Changed;
                    return true;
                case "dwflags":
                    value = 0;
                    return true;
                case "##lockinfousername##":
                    value = this.CheckedOutBy == null ? (this.Lock == null ? null : this.Lock.Owner.Name) : this.CheckedOutBy.Name;
                    return true;
                case "##lockinfolocktime##":
                    value = this.CheckedOutBy != null ? (object)this.CheckedOutAt : this.Lock == null ? null : (object)this.Lock.Since;
                    return true;
                case "##lockinfolocktype##":
                    value = this.CheckedOutBy != null ? "CheckOut" : this.WorkLockedBy != null ? "WorkLock" : this.Lock != null ? "Lock" : string.Empty;
                    return true;
                case "##worklockusername##":
                    value = this.WorkLockedBy == null ? null : this.WorkLockedBy.Name;
                    return true;
                case "##completebinaryfulltext##":
                    value = Conv.ExtractText(this.VisibleContent(viewerId));
                    return true;
                case "subobjects":
                    value = this.LiveChildren.Select(c => (object)c.Id).ToArray();
                    return true;
            }

            AttributeDef attribute = Store.Instance.FindAttribute(column);
            if (attribute == null)
            {
                value = null;
                return false;
            }

            object stored;
            if (this.IsOwnedBy(viewerId) && this.Lock.PendingValues.TryGetValue(attribute.Column, out stored))
            {
                value = Conv.Copy(stored);
                return true;
            }

            value = this.Values.TryGetValue(attribute.Column, out stored) ? Conv.Copy(stored) : null;
            return true;
        }

        /// <summary>Copies content, values, type and rights into a new node (SaveAs, CreateVersion).</summary>
        public FsNode CloneData(long id)
        {
            var copy = new FsNode
            {
                Id = id,
                Kind = this.Kind,
                NodeName = this.NodeName,
                Type = this.Type,
                Content = this.Content,
                Created = this.Created,
                Changed = this.Changed,
                Creator = this.Creator,
                Archived = this.Archived
            };
            foreach (var pair in this.Values)
            {
                copy.Values[pair.Key] = Conv.Copy(pair.Value);
            }

            foreach (var entry in this.AccessRights)
            {
                copy.AccessRights.Add(entry.Clone(false, entry.Flags));
            }

            foreach (var entry in this.CopyRights)
            {
                copy.CopyRights.Add(entry.Clone(true, entry.Flags));
            }

            return copy;
        }
    }
}
