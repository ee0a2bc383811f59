// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// the records the in-memory store keeps. Every record is an Item; the one WMObject class (ObjectImpl) stands in front of any of them.
using System;
using System.Collections.Generic;

namespace PRINEMEXLib.Server
{
    /// <summary>A column (system variable, index attribute or virtual column) with its value type.</summary>
    internal sealed class ColumnDef
    {
        public ColumnDef(string name, WMObjectVariableValueType type, int kind, int id)
        {
            this.Name = name;
            this.Type = type;
            this.Kind = kind;
            this.Id = id;
        }

        /// <summary>1 = system variable, 2 = index attribute, 3 = virtual column.</summary>
        public int Kind { get; private set; }

        public string Name { get; private set; }

        public WMObjectVariableValueType Type { get; private set; }

        public int Id { get; private set; }

        public AttributeDef Attribute { get; set; }

        public bool IsFullText { get; set; }

        public bool IsObjectList { get; set; }
    }

    /// <summary>Anything the server hands out as a WMObject.</summary>
    internal abstract class Item
    {
        public long Id { get; set; }

        public abstract WMEntity Entity { get; }

        public abstract string Name { get; }

        public virtual string Path
        {
            get { return this.Name; }
        }

        public virtual int Status
        {
            get { return 0; }
        }

        public virtual bool IsDeleted
        {
            get { return false; }
        }

        /// <summary>Reads a column; false when the item has no such column.</summary>
        public abstract bool TryGetValue(string column, long viewerId, out object value);

        /// <summary>The columns the item answers (for descriptions and variable names).</summary>
        public abstract IEnumerable<ColumnDef> Columns { get; }
    }

    internal sealed class UserDef : Item
    {
        public string UserName { get; set; }

        public string Domain { get; set; }

        public string Password { get; set; }

        public string FullName { get; set; }

        public bool Admin { get; set; }

        public bool Inactive { get; set; }

        public bool Main { get; set; }

        public List<GroupDef> Groups { get; } = new List<GroupDef>();

        public override WMEntity Entity
        {
            get { return WMEntity.WMEntUser; }
        }

        public override string Name
        {
            get { return string.IsNullOrEmpty(this.Domain) ? this.UserName : this.Domain + "\\" + this.UserName; }
        }

        public int Flags
        {
            get { return (this.Admin ? 0x2 : 0) | (this.Inactive ? 0x8 : 0); }
        }

        public override int Status
        {
            get
            {
                return this.Admin
                    ? (int)(WMObjectStatus.WMObjectStatusAdministrator | WMObjectStatus.WMOSAdminARight | WMObjectStatus.WMOSAdminBRight)
                    : 0;
            }
        }

        public override IEnumerable<ColumnDef> Columns
        {
            get { return Catalog.UserColumns; }
        }

        public override bool TryGetValue(string column, long viewerId, out object value)
        {
            switch (column.ToLowerInvariant())
            {
                case "dwuserid":
                case "dwuserorgroupid":
                    value = this.Id;
                    return true;
                case "szusername":
                    value = this.UserName;
                    return true;
                case "szntdomain":
                    value = this.Domain ?? string.Empty;
                    return true;
                case "szuserfullname":
                    value = this.FullName ?? string.Empty;
                    return true;
                case "dwflags":
                    value = this.Flags;
                    return true;
                case "##objectstatus##":
                    value = this.Status;
                    return true;
                case "szname":
                    value = this.Name;
                    return true;
                default:
                    value = null;
                    return false;
            }
        }
    }

    internal sealed class GroupDef : Item
    {
        public string GroupName { get; set; }

        public string Domain { get; set; }

        public bool Admin { get; set; }

        public bool Inactive { get; set; }

        public bool AllUsers { get; set; }

        public bool NoRights { get; set; }

        /// <summary>The groups this group is a member of.</summary>
        public List<GroupDef> MemberOf { get; } = new List<GroupDef>();

        public override WMEntity Entity
        {
            get { return WMEntity.WMEntUserGroup; }
        }

        public override string Name
        {
            get { return string.IsNullOrEmpty(this.Domain) ? this.GroupName : this.Domain + "\\" + this.GroupName; }
        }

        public int Flags
        {
            get { return (this.Admin ? 0x2 : 0) | (this.Inactive ? 0x4 : 0) | (this.AllUsers ? 0x10 : 0) | (this.NoRights ? 0x20 : 0); }
        }

        public override int Status
        {
            get { return this.Admin ? (int)(WMObjectStatus.WMObjectStatusAdministrator | WMObjectStatus.WMOSAdminARight) : 0; }
        }

        public override IEnumerable<ColumnDef> Columns
        {
            get { return Catalog.GroupColumns; }
        }

        public override bool TryGetValue(string column, long viewerId, out object value)
        {
            switch (column.ToLowerInvariant())
            {
                case "dwgroupid":
                case "dwuserorgroupid":
                    value = this.Id;
                    return true;
                case "szgroupname":
                    value = this.GroupName;
                    return true;
                case "szntdomain":
                    value = this.Domain ?? string.Empty;
                    return true;
                case "dwflags":
                    value = this.Flags;
                    return true;
                case "##objectstatus##":
                    value = this.Status;
                    return true;
                case "szname":
                    value = this.Name;
                    return true;
                default:
                    value = null;
                    return false;
            }
        }
    }

    /// <summary>A membership of a user or group in a group (GetAllObjects(WMUserOrGroup2Group)).</summary>
    internal sealed class MembershipItem : Item
    {
        public Item Member { get; set; }

        public GroupDef Group { get; set; }

        public override WMEntity Entity
        {
            get { return WMEntity.WMUserOrGroup2Group; }
        }

        public override string Name
        {
            get { return this.Member.Name + " -> " + this.Group.Name; }
        }

        public override IEnumerable<ColumnDef> Columns
        {
            get { return Catalog.MembershipColumns; }
        }

        public override bool TryGetValue(string column, long viewerId, out object value)
        {
            switch (column.ToLowerInvariant())
            {
                case "dwuserorgroupid":
                case "dwuserid":
                    value = this.Member.Id;
                    return true;
                case "dwgroupid":
                    value = this.Group.Id;
                    return true;
                default:
                    value = null;
                    return false;
            }
        }
    }

    internal sealed class AttributeDef : Item
    {
        public string AttrName { get; set; }

        public string Column { get; set; }

        public string DisplayName { get; set; }

        public WMObjectVariableValueType Type { get; set; }

        public int Size { get; set; }

        public int Limit { get; set; }

        public string Format { get; set; }

        /// <summary>WMAttributeFlag: 0 system, 1 hidden, 2 index.</summary>
        public int Flags { get; set; }

        public bool AlwaysModifiable { get; set; }

        public bool IsSystem { get; set; }

        public override WMEntity Entity
        {
            get { return WMEntity.WMEntityAttribute; }
        }

        public override string Name
        {
            get { return this.AttrName; }
        }

        public int InternalType
        {
            get
            {
                return (int)(this.IsSystem ? WMAttributeTypeFlag.WMAttrTypeFlagObject : WMAttributeTypeFlag.WMAttrTypeFlagVariable)
                    | (this.AlwaysModifiable ? (int)WMAttributeTypeFlag.WMAttrTypeFlagAlwaysModifiable : 0);
            }
        }

        public override IEnumerable<ColumnDef> Columns
        {
            get { return Catalog.AttributeColumns; }
        }

        public override bool TryGetValue(string column, long viewerId, out object value)
        {
            switch (column.ToLowerInvariant())
            {
                case "dwattributeid":
                case "dwattrid":
                    value = this.Id;
                    return true;
                case "szcolumnname":
                    value = this.Column;
                    return true;
                case "szattrname":
                    value = this.AttrName;
                    return true;
                case "##nametranslation##":
                    value = this.DisplayName ?? this.AttrName;
                    return true;
                case "dwattrtype":
                    value = (int)this.Type;
                    return true;
                case "dwattrflags":
                    value = this.Flags;
                    return true;
                case "dwlimit":
                    value = this.Limit;
                    return true;
                case "dwattrsize":
                    value = this.Size;
                    return true;
                case "dwinternaltype":
                    value = this.InternalType;
                    return true;
                case "szformatstring":
                    value = this.Format ?? string.Empty;
                    return true;
                case "dwreferencecatalogid":
                    value = 0;
                    return true;
                case "dwcatalogid":
                    value = (int)WMEntity.WMEntityAttribute;
                    return true;
                default:
                    value = null;
                    return false;
            }
        }
    }

    internal sealed class ChoiceListDef
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public WMObjectVariableValueType Type { get; set; }

        public List<object> Items { get; } = new List<object>();
    }

    /// <summary>An attribute as a type uses it (index mask entry).</summary>
    internal sealed class TypeAttribute
    {
        public long Id { get; set; }

        public AttributeDef Attribute { get; set; }

        public WMTypeAttributeFlags Flags { get; set; }

        public object DefaultValue { get; set; }

        public string DisplayName { get; set; }

        public ChoiceListDef ChoiceList { get; set; }
    }

    internal sealed class TypeDef : Item
    {
        public string TypeName { get; set; }

        public string DisplayName { get; set; }

        public WMEntity ReferenceEntity { get; set; }

        public int Flags { get; set; }

        public bool IsDefault { get; set; }

        public int EditPeriod { get; set; }

        public WMLifeCyclePeriodUnit EditUnit { get; set; }

        public int ArchivePeriod { get; set; }

        public WMLifeCyclePeriodUnit ArchiveUnit { get; set; }

        public List<TypeAttribute> Attributes { get; } = new List<TypeAttribute>();

        public override WMEntity Entity
        {
            get { return WMEntity.WMEntityObjectType; }
        }

        public override string Name
        {
            get { return this.TypeName; }
        }

        public override IEnumerable<ColumnDef> Columns
        {
            get { return Catalog.TypeColumns; }
        }

        public TypeAttribute FindAttribute(string column)
        {
            foreach (var typeAttribute in this.Attributes)
            {
                if (string.Equals(typeAttribute.Attribute.Column, column, StringComparison.OrdinalIgnoreCase))
                {
                    return typeAttribute;
                }
            }

            return null;
        }

        public override bool TryGetValue(string column, long viewerId, out object value)
        {
            switch (column.ToLowerInvariant())
            {
                case "dwobjecttypeid":
                    value = (int)this.Id;
                    return true;
                case "szdoctypename":
                    value = this.TypeName;
                    return true;
                case "dwcatalogid":
                    value = (int)WMEntity.WMEntityObjectType;
                    return true;
                case "dwreferencecatalogid":
                    value = (int)this.ReferenceEntity;
                    return true;
                case "##nametranslation##":
                    value = this.DisplayName ?? this.TypeName;
                    return true;
                case "dwflags":
                    value = this.Flags;
                    return true;
                default:
                    value = null;
                    return false;
            }
        }
    }

    internal sealed class HistoryEntry : Item
    {
        public DateTime TimeStamp { get; set; }

        public string UserName { get; set; }

        public string Action { get; set; }

        public string Comment { get; set; }

        public override WMEntity Entity
        {
            get { return WMEntity.WMEntityHistory; }
        }

        public override string Name
        {
            get { return this.Action; }
        }

        public override IEnumerable<ColumnDef> Columns
        {
            get { return Catalog.HistoryColumns; }
        }

        public override bool TryGetValue(string column, long viewerId, out object value)
        {
            switch (column.ToLowerInvariant())
            {
                case "dwhistoryid":
                    value = this.Id;
                    return true;
                case "dectimestamp":
                    value = this.TimeStamp;
                    return true;
                case "szusername":
                    value = this.UserName ?? string.Empty;
                    return true;
                case "szaction":
                    value = this.Action ?? string.Empty;
                    return true;
                case "szcomment":
                    value = this.Comment ?? string.Empty;
                    return true;
                default:
                    value = null;
                    return false;
            }
        }
    }

    /// <summary>An entry of an access-right or copy-right relation.</summary>
    internal sealed class AccessEntry : Item
    {
        public Item Member { get; set; }

        public int Rights { get; set; }

        /// <summary>WMAccessRightFlag: 0 for an access right, IsCopyAccessRightForFile / ...ForFolder for a copy right.</summary>
        public int Flags { get; set; }

        public bool IsCopyRight { get; set; }

        public override WMEntity Entity
        {
            get { return this.IsCopyRight ? WMEntity.WMEntityCopyAccessRight : WMEntity.WMEntityAccessRight; }
        }

        public override string Name
        {
            get { return this.Member.Name; }
        }

        public override IEnumerable<ColumnDef> Columns
        {
            get { return Catalog.AccessColumns; }
        }

        public AccessEntry Clone(bool asCopyRight, int flags)
        {
            return new AccessEntry { Id = Store.Instance.NextId(), Member = this.Member, Rights = this.Rights, Flags = flags, IsCopyRight = asCopyRight };
        }

        public override bool TryGetValue(string column, long viewerId, out object value)
        {
            switch (column.ToLowerInvariant())
            {
                case "dwflags":
                    value = this.Flags;
                    return true;
                case "dwaccessright":
                    value = this.Rights;
                    return true;
                case "dwuserorgroupid":
                    value = this.Member.Id;
                    return true;
                default:
                    value = null;
                    return false;
            }
        }
    }
}
