// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// the in-memory store shared by all sessions of the process. It is seeded once from PrinemexServer.data.xml, which lies beside PrinemexServer.dll.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PRINEMEXLib.Server
{
    internal sealed class Store
    {
        public const string DataFileName = "PrinemexServer.data.xml";

        /// <summary>Every access to the store and its records runs under this lock.</summary>
        public static readonly object Sync = new object();

        private static readonly Lazy<Store> LazyInstance = new Lazy<Store>(Load, true);

        private readonly Dictionary<long, FsNode> nodes = new Dictionary<long, FsNode>();
        private readonly Dictionary<string, FsNode> thumbnails = new Dictionary<string, FsNode>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<AttributeDef, ColumnDef> attributeColumns = new Dictionary<AttributeDef, ColumnDef>();
        private long nextId = 1;

        private Store()
        {
        }

        public static Store Instance
        {
            get { return LazyInstance.Value; }
        }

        public string ServerName { get; private set; }

        public string Database { get; private set; }

        public string Version { get; private set; }

        public List<UserDef> Users { get; } = new List<UserDef>();

        public List<GroupDef> Groups { get; } = new List<GroupDef>();

        public List<AttributeDef> SystemAttributes { get; } = new List<AttributeDef>();

        public List<AttributeDef> IndexAttributes { get; } = new List<AttributeDef>();

        public List<TypeDef> Types { get; } = new List<TypeDef>();

        public List<ChoiceListDef> ChoiceLists { get; } = new List<ChoiceListDef>();

        public FsNode Root { get; private set; }

        public IEnumerable<AttributeDef> AllAttributes
        {
            get { return this.SystemAttributes.Concat(this.IndexAttributes); }
        }

        public IEnumerable<FsNode> AllNodes
        {
            get { return this.nodes.Values.Where(n => !n.Deleted && !n.Detached); }
        }

        public long NextId()
        {
            return this.nextId++;
        }

        #region Loading

        private static Store Load()
        {
            string file = FindDataFile();
            var store = new Store();
            store.Seed(XDocument.Load(file).Root);
            return store;
        }

        private static string FindDataFile()
        {
            var candidates = new List<string>();
            string overridePath = Environment.GetEnvironmentVariable("PRINEMEX_SERVER_DATA");
            if (!string.IsNullOrEmpty(overridePath))
            {
                candidates.Add(overridePath);
            }

            Assembly assembly = typeof(Store).Assembly;
            if (!string.IsNullOrEmpty(assembly.Location))
            {
                candidates.Add(Path.Combine(Path.GetDirectoryName(assembly.Location), DataFileName));
            }

            try
            {
                var codeBase = new Uri(assembly.CodeBase);
                if (codeBase.IsFile)
                {
                    candidates.Add(Path.Combine(Path.GetDirectoryName(codeBase.LocalPath), DataFileName));
                }
            }
            catch (Exception ex) when (ex is UriFormatException || ex is NotSupportedException || ex is ArgumentException)
            {
                // No usable code base: fall through to the application's folders.
            }

            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory ?? string.Empty;
            candidates.Add(Path.Combine(baseDirectory, DataFileName));
            candidates.Add(Path.Combine(baseDirectory, "bin", DataFileName));
            string searchPath = AppDomain.CurrentDomain.RelativeSearchPath;
            if (!string.IsNullOrEmpty(searchPath))
            {
                foreach (string part in searchPath.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    candidates.Add(Path.Combine(Path.Combine(baseDirectory, part), DataFileName));
                }
            }

            foreach (string candidate in candidates)
            {
                if (File.Exists(candidate))
                {
                    return candidate;
                }
            }

            throw new FileNotFoundException(
                "The Prinemex server stand-in could not find its data file; looked at: " + string.Join(", ", candidates), DataFileName);
        }

        private static string Attr(XElement element, string name, string fallback = null)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? fallback : attribute.Value;
        }

        private static bool Flag(XElement element, string name)
        {
            return string.Equals(Attr(element, name), "true", StringComparison.OrdinalIgnoreCase);
        }

        private static int Number(XElement element, string name, int fallback = 0)
        {
            string text = Attr(element, name);
            return text == null ? fallback : int.Parse(text, CultureInfo.InvariantCulture);
        }

        private static IEnumerable<string> List(XElement element, string name)
        {
            return (Attr(element, name) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim());
        }

        private void Seed(XElement data)
        {
            this.ServerName = Attr(data, "server", "localhost");
            this.Database = Attr(data, "database", "Microsoft SQL Server");
            this.Version = Attr(data, "version", "7.0");

            foreach (XElement element in data.Elements("groups").Elements("group"))
            {
                this.Groups.Add(new GroupDef
                {
                    Id = long.Parse(Attr(element, "id"), CultureInfo.InvariantCulture),
                    GroupName = Attr(element, "name"),
                    Domain = Attr(element, "domain", string.Empty),
                    Admin = Flag(element, "admin"),
                    Inactive = Flag(element, "inactive"),
                    AllUsers = Flag(element, "allUsers"),
                    NoRights = Flag(element, "noRights")
                });
            }

            foreach (XElement element in data.Elements("groups").Elements("group"))
            {
                GroupDef group = this.FindGroup(Attr(element, "name"));
                foreach (string parent in List(element, "memberOf"))
                {
                    group.MemberOf.Add(this.RequireGroup(parent));
                }
            }

            foreach (XElement element in data.Elements("users").Elements("user"))
            {
                var user = new UserDef
                {
                    Id = long.Parse(Attr(element, "id"), CultureInfo.InvariantCulture),
                    UserName = Attr(element, "name"),
                    Domain = Attr(element, "domain", string.Empty),
                    Password = Attr(element, "password", string.Empty),
                    FullName = Attr(element, "fullName", Attr(element, "name")),
                    Admin = Flag(element, "admin"),
                    Inactive = Flag(element, "inactive"),
                    Main = Flag(element, "main")
                };
                foreach (string group in List(element, "groups"))
                {
                    user.Groups.Add(this.RequireGroup(group));
                }

                this.Users.Add(user);
            }

            int systemId = 1;
            foreach (ColumnDef column in Catalog.FsColumns.Where(c => c.Kind == 1))
            {
                this.SystemAttributes.Add(new AttributeDef
                {
                    Id = systemId++,
                    AttrName = column.Name,
                    Column = column.Name,
                    DisplayName = column.Name,
                    Type = column.Type,
                    Flags = (int)WMAttributeFlag.WMFlagNone,
                    IsSystem = true
                });
            }

            foreach (XElement element in data.Elements("attributes").Elements("attribute"))
            {
                WMObjectVariableValueType type = Conv.ParseType(Attr(element, "type"));
                if (Flag(element, "vector"))
                {
                    type |= WMObjectVariableValueType.WMVPropTypeArray;
                }

                this.IndexAttributes.Add(new AttributeDef
                {
                    Id = long.Parse(Attr(element, "id"), CultureInfo.InvariantCulture),
                    AttrName = Attr(element, "name"),
                    Column = Attr(element, "column"),
                    DisplayName = Attr(element, "displayName", Attr(element, "name")),
                    Type = type,
                    Size = Number(element, "size"),
                    Limit = Number(element, "limit"),
                    Format = Attr(element, "format", string.Empty),
                    Flags = Flag(element, "hidden") ? (int)WMAttributeFlag.WMFlagHidden : (int)WMAttributeFlag.WMFlagIndex,
                    AlwaysModifiable = Flag(element, "alwaysModifiable")
                });
            }

            foreach (XElement element in data.Elements("choiceLists").Elements("choiceList"))
            {
                var list = new ChoiceListDef
                {
                    Id = long.Parse(Attr(element, "id"), CultureInfo.InvariantCulture),
                    Name = Attr(element, "name"),
                    Type = Conv.ParseType(Attr(element, "type", "String"))
                };
                foreach (XElement item in element.Elements("item"))
                {
                    list.Items.Add(Conv.ToScalar(item.Value, list.Type, list.Name));
                }

                this.ChoiceLists.Add(list);
            }

            long typeAttributeId = 1;
            foreach (XElement element in data.Elements("objectTypes").Elements("objectType"))
            {
                var type = new TypeDef
                {
                    Id = long.Parse(Attr(element, "id"), CultureInfo.InvariantCulture),
                    TypeName = Attr(element, "name"),
                    DisplayName = Attr(element, "displayName", Attr(element, "name")),
                    ReferenceEntity = string.Equals(Attr(element, "entity"), "Directory", StringComparison.OrdinalIgnoreCase) ? WMEntity.Directory : WMEntity.Document,
                    Flags = Number(element, "flags"),
                    IsDefault = Flag(element, "default")
                };
                ParsePeriod(Attr(element, "editPeriod", "1 Year"), out int editPeriod, out WMLifeCyclePeriodUnit editUnit);
                ParsePeriod(Attr(element, "archivePeriod", "10 Year"), out int archivePeriod, out WMLifeCyclePeriodUnit archiveUnit);
                type.EditPeriod = editPeriod;
                type.EditUnit = editUnit;
                type.ArchivePeriod = archivePeriod;
                type.ArchiveUnit = archiveUnit;

                foreach (XElement attributeElement in element.Elements("attribute"))
                {
                    AttributeDef attribute = this.FindAttribute(Attr(attributeElement, "column"));
                    if (attribute == null)
                    {
                        throw new FormatException("Object type " + type.TypeName + " names an unknown attribute " + Attr(attributeElement, "column"));
                    }

                    var flags = (WMTypeAttributeFlags)0;
                    flags |= Flag(attributeElement, "mandatory") ? WMTypeAttributeFlags.WMTYPEATTRIBUTE_MANDATORY : 0;
                    flags |= Flag(attributeElement, "readOnly") ? WMTypeAttributeFlags.WMTYPEATTRIBUTE_READONLY : 0;
                    flags |= Flag(attributeElement, "onceEditable") ? WMTypeAttributeFlags.WMTYPEATTRIBUTE_ONCE_EDITABLE : 0;
                    flags |= Flag(attributeElement, "alwaysModifiable") ? WMTypeAttributeFlags.WMTYPEATTRIBUTE_ALWAYS_MODIFIABLE : 0;
                    string listName = Attr(attributeElement, "choiceList");
                    string defaultValue = Attr(attributeElement, "default");
                    type.Attributes.Add(new TypeAttribute
                    {
                        Id = typeAttributeId++,
                        Attribute = attribute,
                        Flags = flags,
                        DisplayName = Attr(attributeElement, "displayName", string.Empty),
                        DefaultValue = defaultValue == null ? null : Conv.ToColumnType(defaultValue, attribute.Type, attribute.Column),
                        ChoiceList = listName == null ? null : this.ChoiceLists.First(l => string.Equals(l.Name, listName, StringComparison.OrdinalIgnoreCase))
                    });
                }

                this.Types.Add(type);
            }

            if (this.DefaultType(WMEntity.Document) == null || this.DefaultType(WMEntity.Directory) == null)
            {
                throw new FormatException("The data file needs a default object type for documents and one for directories.");
            }

            DateTime now = DateTime.Now;
            this.Root = new FsNode
            {
                Id = this.NextId(),
                Kind = WMEntity.Directory,
                NodeName = string.Empty,
                Type = this.DefaultType(WMEntity.Directory),
                Created = now,
                Changed = now,
                Creator = "System"
            };
            XElement root = data.Element("root");
            if (root != null)
            {
                foreach (XElement right in root.Elements("accessRight"))
                {
                    this.Root.AccessRights.Add(new AccessEntry { Id = this.NextId(), Member = this.RequireMember(Attr(right, "member")), Rights = Number(right, "rights") });
                }

                foreach (XElement right in root.Elements("copyRight"))
                {
                    bool folder = string.Equals(Attr(right, "kind"), "Folder", StringComparison.OrdinalIgnoreCase);
                    this.Root.CopyRights.Add(new AccessEntry
                    {
                        Id = this.NextId(),
                        Member = this.RequireMember(Attr(right, "member")),
                        Rights = Number(right, "rights"),
                        IsCopyRight = true,
                        Flags = (int)(folder ? WMAccessRightFlag.IsCopyAccessRightForFolder : WMAccessRightFlag.IsCopyAccessRightForFile)
                    });
                }
            }

            this.AddHistory(this.Root, "System", "Created", string.Empty);
            this.nodes.Add(this.Root.Id, this.Root);
        }

        private static void ParsePeriod(string text, out int period, out WMLifeCyclePeriodUnit unit)
        {
            string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            period = int.Parse(parts[0], CultureInfo.InvariantCulture);
            unit = parts.Length > 1 ? (WMLifeCyclePeriodUnit)Enum.Parse(typeof(WMLifeCyclePeriodUnit), parts[1], true) : WMLifeCyclePeriodUnit.Day;
        }

        #endregion

        #region Users and groups

        private static void SplitAccountName(string name, out string domain, out string account)
        {
            name = (name ?? string.Empty).Trim();
            int backslash = name.IndexOf('\\');
            int at = name.IndexOf('@');
            if (backslash >= 0)
            {
                domain = name.Substring(0, backslash);
                account = name.Substring(backslash + 1);
            }
            else if (at > 0)
            {
                account = name.Substring(0, at);
                domain = name.Substring(at + 1);
            }
            else
            {
                domain = null;
                account = name;
            }
        }

        private static bool DomainMatches(string wanted, string actual)
        {
            if (string.IsNullOrEmpty(wanted))
            {
                return true;
            }

            actual = actual ?? string.Empty;
            return string.Equals(wanted, actual, StringComparison.OrdinalIgnoreCase)
                || actual.StartsWith(wanted + ".", StringComparison.OrdinalIgnoreCase)
                || wanted.StartsWith(actual + ".", StringComparison.OrdinalIgnoreCase);
        }

        public UserDef FindUser(string name)
        {
            string domain;
            string account;
            SplitAccountName(name, out domain, out account);
            return this.Users.FirstOrDefault(u => string.Equals(u.UserName, account, StringComparison.OrdinalIgnoreCase) && DomainMatches(domain, u.Domain));
        }

        public GroupDef FindGroup(string name)
        {
            string domain;
            string account;
            SplitAccountName(name, out domain, out account);
            return this.Groups.FirstOrDefault(g => string.Equals(g.GroupName, account, StringComparison.OrdinalIgnoreCase) && DomainMatches(domain, g.Domain));
        }

        private GroupDef RequireGroup(string name)
        {
            GroupDef group = this.FindGroup(name);
            if (group == null)
            {
                throw new FormatException("The data file names an unknown group: " + name);
            }

            return group;
        }

        private Item RequireMember(string name)
        {
            Item member = (Item)this.FindGroup(name) ?? this.FindUser(name);
            if (member == null)
            {
                throw new FormatException("The data file names an unknown user or group: " + name);
            }

            return member;
        }

        /// <summary>Every group the user belongs to: direct, through nested groups, and the all-users groups.</summary>
        public HashSet<GroupDef> GroupsOf(UserDef user)
        {
            var result = new HashSet<GroupDef>();
            var pending = new Stack<GroupDef>(user.Groups.Concat(this.Groups.Where(g => g.AllUsers)));
            while (pending.Count > 0)
            {
                GroupDef group = pending.Pop();
                if (result.Add(group))
                {
                    foreach (GroupDef parent in group.MemberOf.Where(p => !result.Contains(p)))
                    {
                        pending.Push(parent);
                    }
                }
            }

            return result;
        }

        public IEnumerable<UserDef> DirectMembers(GroupDef group)
        {
            return group.AllUsers ? this.Users : this.Users.Where(u => u.Groups.Contains(group));
        }

        public IEnumerable<GroupDef> SubGroups(GroupDef group)
        {
            return this.Groups.Where(g => g.MemberOf.Contains(group));
        }

        /// <summary>Users who are members through nested groups but not directly.</summary>
        public IEnumerable<UserDef> IndirectMembers(GroupDef group)
        {
            var direct = new HashSet<UserDef>(this.DirectMembers(group));
            return this.Users.Where(u => !direct.Contains(u) && this.GroupsOf(u).Contains(group));
        }

        public Session Login(string userName, string domain, string password, int moduleId)
        {
            lock (Sync)
            {
                string account = userName;
                if (!string.IsNullOrEmpty(domain) && (userName ?? string.Empty).IndexOf('\\') < 0 && (userName ?? string.Empty).IndexOf('@') < 0)
                {
                    account = domain + "\\" + userName;
                }

                UserDef user = this.FindUser(account);
                if (user == null || !string.Equals(user.Password, password ?? string.Empty, StringComparison.Ordinal))
                {
                    throw Errors.Com(Errors.BadUserOrPassword, "Login: the user name or password is incorrect.");
                }

                if (user.Inactive)
                {
                    throw Errors.Com(Errors.AccessDenied, "Login: the user '" + user.Name + "' is inactive.");
                }

                return new Session(user, moduleId);
            }
        }

        public bool IsAdmin(UserDef user)
        {
            return user.Admin || this.GroupsOf(user).Any(g => g.Admin);
        }

        #endregion

        #region Catalog

        public AttributeDef FindAttribute(string nameOrColumn)
        {
            if (string.IsNullOrEmpty(nameOrColumn))
            {
                return null;
            }

            return this.IndexAttributes.FirstOrDefault(a => string.Equals(a.Column, nameOrColumn, StringComparison.OrdinalIgnoreCase))
                ?? this.IndexAttributes.FirstOrDefault(a => string.Equals(a.AttrName, nameOrColumn, StringComparison.OrdinalIgnoreCase));
        }

        public ColumnDef ColumnOf(AttributeDef attribute)
        {
            ColumnDef column;
            if (!this.attributeColumns.TryGetValue(attribute, out column))
            {
                column = new ColumnDef(attribute.Column, attribute.Type, 2, (int)attribute.Id) { Attribute = attribute };
                this.attributeColumns.Add(attribute, column);
            }

            return column;
        }

        /// <summary>The columns a document or directory answers: system, virtual and every index attribute.</summary>
        public IEnumerable<ColumnDef> FsSearchColumns
        {
            get { return Catalog.FsColumns.Concat(this.IndexAttributes.Select(this.ColumnOf)); }
        }

        public TypeDef DefaultType(WMEntity entity)
        {
            return this.Types.FirstOrDefault(t => t.IsDefault && t.ReferenceEntity == entity);
        }

        public TypeDef FindType(string nameOrId)
        {
            if (string.IsNullOrEmpty(nameOrId))
            {
                return null;
            }

            TypeDef type = this.Types.FirstOrDefault(t => string.Equals(t.TypeName, nameOrId, StringComparison.OrdinalIgnoreCase))
                ?? this.Types.FirstOrDefault(t => string.Equals(t.DisplayName, nameOrId, StringComparison.OrdinalIgnoreCase));
            long id;
            if (type == null && long.TryParse(nameOrId, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                type = this.Types.FirstOrDefault(t => t.Id == id);
            }

            return type;
        }

        #endregion

        #region Folder tree

        /// <summary>Brings a path to the form \a\b (backslashes, one leading, none trailing).</summary>
        public static string NormalizePath(string path)
        {
            string[] parts = SplitPath(path);
            return parts.Length == 0 ? "\\" : "\\" + string.Join("\\", parts);
        }

        public static string[] SplitPath(string path)
        {
            return (path ?? string.Empty).Replace('/', '\\').Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Trim()).Where(p => p.Length > 0 && p != ".").ToArray();
        }

        public FsNode FindChild(FsNode parent, string name)
        {
            return parent.Children.FirstOrDefault(c => !c.Deleted && !c.IsStub && string.Equals(c.NodeName, name, StringComparison.OrdinalIgnoreCase));
        }

        public FsNode FindByPath(string path)
        {
            string normalized = NormalizePath(path);
            FsNode thumbnail;
            if (this.thumbnails.TryGetValue(normalized, out thumbnail))
            {
                return thumbnail;
            }

            FsNode current = this.Root;
            foreach (string part in SplitPath(normalized))
            {
                if (current.Kind != WMEntity.Directory)
                {
                    return null;
                }

                current = this.FindChild(current, part);
                if (current == null)
                {
                    return null;
                }
            }

            return current;
        }

        public FsNode FindById(long id)
        {
            FsNode node;
            if (this.nodes.TryGetValue(id, out node) && !node.Deleted)
            {
                return node;
            }

            return this.thumbnails.Values.FirstOrDefault(t => t.Id == id);
        }

        public IEnumerable<FsNode> Descendants(FsNode node)
        {
            foreach (FsNode child in node.LiveChildren.ToList())
            {
                yield return child;
                foreach (FsNode grandChild in this.Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>Finds the folder that is to hold a new object; throws 0x80041595 (GetObjectByPath) when it is missing.</summary>
        public FsNode RequireParentFolder(string path, out string name)
        {
            string[] parts = SplitPath(path);
            if (parts.Length == 0)
            {
                throw Errors.Com(Errors.AlreadyExists, "The root folder already exists.");
            }

            name = parts[parts.Length - 1];
            string parentPath = "\\" + string.Join("\\", parts.Take(parts.Length - 1));
            FsNode parent = this.FindByPath(parentPath);
            if (parent == null || parent.Kind != WMEntity.Directory || parent.Detached)
            {
                throw Errors.Com(Errors.ObjectNotFound, "GetObjectByPath: the folder '" + NormalizePath(parentPath) + "' was not found.");
            }

            if (name.IndexOfAny(new[] { ':', '*', '?', '"', '<', '>', '|' }) >= 0)
            {
                throw Errors.Com(Errors.Unknown, "The name '" + name + "' contains characters a name cannot hold.");
            }

            return parent;
        }

        public FsNode CreateNode(FsNode parent, string name, WMEntity kind, UserDef creator)
        {
            DateTime now = DateTime.Now;
            var node = new FsNode
            {
                Id = this.NextId(),
                Kind = kind,
                NodeName = name,
                Parent = parent,
                Type = this.DefaultType(kind),
                Created = now,
                Changed = now,
                Creator = creator.Name
            };
            node.Family = new VersionFamily { Id = node.Id };
            node.Family.Members.Add(node);
            this.InheritRights(parent, node);
            parent.Children.Add(node);
            this.nodes.Add(node.Id, node);
            return node;
        }

        public void Register(FsNode node)
        {
            this.nodes.Add(node.Id, node);
        }

        /// <summary>A new object takes its rights from its folder's copy rights (else from the folder's rights).</summary>
        public void InheritRights(FsNode parent, FsNode node)
        {
            node.AccessRights.Clear();
            node.CopyRights.Clear();
            var flag = node.Kind == WMEntity.Directory ? WMAccessRightFlag.IsCopyAccessRightForFolder : WMAccessRightFlag.IsCopyAccessRightForFile;
            List<AccessEntry> source = parent.CopyRights.Where(c => (c.Flags & (int)flag) != 0).ToList();
            if (source.Count == 0)
            {
                source = parent.AccessRights;
            }

            foreach (AccessEntry entry in source)
            {
                node.AccessRights.Add(entry.Clone(false, 0));
            }

            if (node.Kind == WMEntity.Directory)
            {
                foreach (AccessEntry entry in parent.CopyRights)
                {
                    node.CopyRights.Add(entry.Clone(true, entry.Flags));
                }
            }
        }

        public void AddHistory(FsNode node, string userName, string action, string comment)
        {
            node.History.Add(new HistoryEntry { Id = this.NextId(), TimeStamp = DateTime.Now, UserName = userName, Action = action, Comment = comment ?? string.Empty });
        }

        /// <summary>The rights a user holds on an object (administrators hold every right).</summary>
        public int RightsOf(FsNode node, UserDef user)
        {
            if (this.IsAdmin(user))
            {
                return 0x1FF;
            }

            if (node.Detached)
            {
                return 0x1;
            }

            HashSet<GroupDef> groups = this.GroupsOf(user);
            int rights = 0;
            foreach (AccessEntry entry in node.AccessRights)
            {
                if ((entry.Flags & (int)WMAccessRightFlag.DisableBranch) != 0)
                {
                    continue;
                }

                if (entry.Member == user || (entry.Member is GroupDef && groups.Contains((GroupDef)entry.Member) && !((GroupDef)entry.Member).NoRights))
                {
                    rights |= entry.Rights & 0x00FFFFFF;
                }
            }

            return rights;
        }

        public void MarkDeleted(FsNode node)
        {
            foreach (FsNode child in this.Descendants(node).ToList())
            {
                child.Deleted = true;
                child.Lock = null;
            }

            node.Deleted = true;
            node.Lock = null;
            if (node.Parent != null)
            {
                node.Parent.Children.Remove(node);
            }

            if (node.Family != null)
            {
                node.Family.Members.Remove(node);
            }
        }

        /// <summary>The thumbnail of a document: a blank image kept outside the tree.</summary>
        public FsNode Thumbnail(long documentId, int kind)
        {
            string path = "\\~Thumbnails\\" + documentId.ToString(CultureInfo.InvariantCulture) + "_" + kind.ToString(CultureInfo.InvariantCulture) + ".png";
            FsNode thumbnail;
            if (!this.thumbnails.TryGetValue(path, out thumbnail))
            {
                DateTime now = DateTime.Now;
                thumbnail = new FsNode
                {
                    Id = this.NextId(),
                    Kind = WMEntity.Document,
                    NodeName = System.IO.Path.GetFileName(path),
                    Detached = true,
                    DetachedPath = path,
                    Type = this.DefaultType(WMEntity.Document),
                    Content = BlankImage.Png,
                    Created = now,
                    Changed = now,
                    Creator = "System"
                };
                thumbnail.Family = new VersionFamily { Id = thumbnail.Id };
                thumbnail.Family.Members.Add(thumbnail);
                this.thumbnails.Add(path, thumbnail);
            }

            return thumbnail;
        }

        #endregion
    }
}
