// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// a logged-in session (IWMSession6).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PRINEMEXLib.Server
{
    internal sealed class Session : IWMSession6
    {
        private bool loggedIn = true;

        public Session(UserDef user, int moduleId)
        {
            this.User = user;
            this.ModuleId = moduleId;
        }

        public UserDef User { get; private set; }

        public int ModuleId { get; private set; }

        public bool EventsOn { get; private set; } = true;

        /// <summary>Set by PerformAction("WMExtendedIntermediateSave"): the next SetValues on an unlocked object saves at once.</summary>
        public bool IntermediateSave { get; set; }

        public bool aLoggedin
        {
            get { return this.loggedIn; }
        }

        public WMObject aUser
        {
            get { return this.Run(() => this.Wrap(this.User)); }
        }

        public void Logout()
        {
            lock (Store.Sync)
            {
                this.loggedIn = false;
                this.IntermediateSave = false;
            }
        }

        public WMObject Wrap(Item item)
        {
            return item == null ? null : new ObjectImpl(this, item);
        }

        public T Run<T>(Func<T> body)
        {
            lock (Store.Sync)
            {
                this.RequireLogin();
                return body();
            }
        }

        public void Run(Action body)
        {
            lock (Store.Sync)
            {
                this.RequireLogin();
                body();
            }
        }

        private void RequireLogin()
        {
            if (!this.loggedIn)
            {
                throw Errors.Com(Errors.AccessDenied, "The session is not logged in.");
            }
        }

        public static bool IsFsEntity(WMEntity entity)
        {
            switch (entity)
            {
                case WMEntity.eWMEntity_Any:
                case WMEntity.Document:
                case WMEntity.Directory:
                case WMEntity.WMEntityNodeLeaf:
                case WMEntity.WMEntityCatalogEntry:
                case WMEntity.WMEntUnknown:
                    return true;
                default:
                    return false;
            }
        }

        public Item ResolveById(WMEntity entity, long id)
        {
            Store store = Store.Instance;
            switch (entity)
            {
                case WMEntity.WMEntityObjectType:
                    return store.Types.FirstOrDefault(t => t.Id == id);
                case WMEntity.WMEntityAttribute:
                    return store.AllAttributes.FirstOrDefault(a => a.Id == id);
                case WMEntity.WMEntUser:
                    return store.Users.FirstOrDefault(u => u.Id == id);
                case WMEntity.WMEntUserGroup:
                    return store.Groups.FirstOrDefault(g => g.Id == id);
                case WMEntity.WMUserOrGroup:
                    return (Item)store.Users.FirstOrDefault(u => u.Id == id) ?? store.Groups.FirstOrDefault(g => g.Id == id);
                default:
                    return IsFsEntity(entity) ? store.FindById(id) : null;
            }
        }

        public WMObject GetWMObjectById(WMEntity entity, int id)
        {
            return this.GetWMObjectByIdEx64(entity, id);
        }

        public WMObject GetWMObjectByIdEx64(WMEntity entity, long id)
        {
            return this.Run(() =>
            {
                Item item = this.ResolveById(entity, id);
                if (item == null)
                {
                    throw Errors.Com(Errors.ObjectNotFound, string.Format(CultureInfo.InvariantCulture, "GetWMObjectByIdEx64: no object of entity {0} has the id {1}.", entity, id));
                }

                return this.Wrap(item);
            });
        }

        public WMObject GetWMObjectByName(WMEntity entity, string name)
        {
            return this.Run(() =>
            {
                Store store = Store.Instance;
                Item item;
                switch (entity)
                {
                    case WMEntity.WMEntityObjectType:
                        item = store.FindType(name);
                        break;
                    case WMEntity.WMEntityAttribute:
                        item = (Item)store.FindAttribute(name)
                            ?? store.SystemAttributes.FirstOrDefault(a => string.Equals(a.Column, name, StringComparison.OrdinalIgnoreCase));
                        break;
                    case WMEntity.WMEntUser:
                        item = store.FindUser(name);
                        break;
                    case WMEntity.WMEntUserGroup:
                        item = store.FindGroup(name);
                        break;
                    case WMEntity.WMUserOrGroup:
                        item = (Item)store.FindUser(name) ?? store.FindGroup(name);
                        break;
                    default:
                        if (!IsFsEntity(entity))
                        {
                            item = null;
                        }
                        else if ((name ?? string.Empty).IndexOfAny(new[] { '\\', '/' }) >= 0)
                        {
                            item = store.FindByPath(name);
                        }
                        else
                        {
                            item = store.AllNodes.Where(n => !n.IsStub && string.Equals(n.NodeName, name, StringComparison.OrdinalIgnoreCase))
                                .OrderBy(n => n.Path, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
                        }

                        break;
                }

                if (item == null)
                {
                    throw Errors.Com(Errors.ObjectNotFound, string.Format(CultureInfo.InvariantCulture, "GetWMObjectByName: no object of entity {0} is named '{1}'.", entity, name));
                }

                return this.Wrap(item);
            });
        }

        public WMObject GetWMObjectByPath(WMEntity entity, string path)
        {
            return this.Run(() =>
            {
                FsNode node = Store.Instance.FindByPath(path);
                if (node == null)
                {
                    throw Errors.Com(Errors.ObjectNotFound, "GetObjectByPath: the object '" + Store.NormalizePath(path) + "' was not found.");
                }

                return this.Wrap(node);
            });
        }

        public WMObject GetNewWMObjectFS(WMEntity entity, string path, int flags = 0)
        {
            return this.Run(() =>
            {
                if (entity != WMEntity.Document && entity != WMEntity.Directory)
                {
                    throw Errors.Com(Errors.InvalidObjectType, "GetNewWMObjectFS: only documents and directories can be created, not " + entity + ".");
                }

                Store store = Store.Instance;
                string name;
                FsNode parent = store.RequireParentFolder(path, out name);
                if (store.FindChild(parent, name) != null)
                {
                    throw Errors.Com(Errors.AlreadyExists, "GetNewWMObjectFS: the object '" + Store.NormalizePath(path) + "' already exists.");
                }

                if ((store.RightsOf(parent, this.User) & 0x2) == 0)
                {
                    throw Errors.Com(Errors.AccessDenied, "GetNewWMObjectFS: no right to create objects in '" + parent.Path + "'.");
                }

                FsNode node = store.CreateNode(parent, name, entity, this.User);
                node.Lock = new LockInfo { Owner = this.User, Mode = int.MaxValue, Since = DateTime.Now };
                store.AddHistory(node, this.User.Name, "Created", string.Empty);
                return this.Wrap(node);
            });
        }

        public bool WMObjectExists(WMEntity entity, string path, int flags, int reserved)
        {
            return this.Run(() => Store.Instance.FindByPath(path) != null);
        }

        public WMObjects GetWMObjectTypes(WMEntity entity)
        {
            return this.Run(() =>
            {
                IEnumerable<TypeDef> types = Store.Instance.Types;
                if (entity == WMEntity.Document || entity == WMEntity.Directory)
                {
                    types = types.Where(t => t.ReferenceEntity == entity);
                }

                return (WMObjects)new ObjectsImpl(this, types);
            });
        }

        public WMObjects GetAllObjects(WMEntity entity)
        {
            return this.Run(() => (WMObjects)new ObjectsImpl(this, this.AllOf(entity)));
        }

        public IEnumerable<Item> AllOf(WMEntity entity)
        {
            Store store = Store.Instance;
            switch (entity)
            {
                case WMEntity.WMEntityObjectType:
                    return store.Types.ToList();
                case WMEntity.WMEntityAttribute:
                    return store.AllAttributes.ToList();
                case WMEntity.WMEntUser:
                case WMEntity.WMUserOrGroup:
                    return store.Users.ToList();
                case WMEntity.WMEntUserGroup:
                    return store.Groups.ToList();
                case WMEntity.WMUserOrGroup2Group:
                    return store.Users.SelectMany(u => u.Groups.Select(g => (Item)new MembershipItem { Id = store.NextId(), Member = u, Group = g }))
                        .Concat(store.Groups.SelectMany(s => s.MemberOf.Select(g => (Item)new MembershipItem { Id = store.NextId(), Member = s, Group = g })))
                        .ToList();
                case WMEntity.Document:
                case WMEntity.Directory:
                    return store.AllNodes.Where(n => n.Kind == entity && !n.IsRoot).ToList();
                default:
                    return IsFsEntity(entity) ? store.AllNodes.Where(n => !n.IsRoot).Cast<Item>().ToList() : new List<Item>();
            }
        }

        public WMSearch CreateWMSearch(WMEntity entity, bool reserved)
        {
            return this.Run(() =>
            {
                if (!SearchImpl.Supports(entity))
                {
                    throw Errors.Com(Errors.InvalidObjectType, "CreateWMSearch: entity " + entity + " cannot be searched.");
                }

                return (WMSearch)new SearchImpl(this, entity);
            });
        }

        public void SwitchEvents(int events, bool on)
        {
            this.Run(() => { this.EventsOn = on; });
        }

        public string GetSystemInfo(string name)
        {
            return this.Run(() =>
            {
                Store store = Store.Instance;
                switch ((name ?? string.Empty).ToLowerInvariant())
                {
                    case "database":
                        return store.Database;
                    case "servername":
                        return store.ServerName;
                    case "version":
                        return store.Version;
                    default:
                        return string.Empty;
                }
            });
        }

        /// <summary>
        /// Users or groups by name (filter: DOMAIN\name, wildcards * and ?, empty for all). flags &gt; 0 keeps only
        /// the members with those flag bits (1 for users: the main user), flags &lt; 0 drops the members with those bits.
        /// </summary>
        public WMObjects GetUsersOrGroups(WMEntity entity, bool includeHidden, string filter, int flags)
        {
            return this.Run(() =>
            {
                Store store = Store.Instance;
                var members = new List<Item>();
                if (entity == WMEntity.WMEntUser || entity == WMEntity.WMUserOrGroup)
                {
                    members.AddRange(store.Users.Where(u => Matches(u.Name, u.UserName, filter) && FlagsMatch(u.Flags | (u.Main ? 1 : 0), flags)));
                }

                if (entity == WMEntity.WMEntUserGroup || (entity == WMEntity.WMUserOrGroup && flags != 1))
                {
                    members.AddRange(store.Groups.Where(g => Matches(g.Name, g.GroupName, filter) && FlagsMatch(g.Flags, flags)));
                }

                return (WMObjects)new ObjectsImpl(this, members);
            });
        }

        private static bool Matches(string fullName, string shortName, string filter)
        {
            if (string.IsNullOrEmpty(filter) || filter == "*")
            {
                return true;
            }

            if (filter.StartsWith("\\", StringComparison.Ordinal))
            {
                filter = filter.Substring(1);
            }

            return Conv.Like(fullName, filter, false) || (filter.IndexOf('\\') < 0 && Conv.Like(shortName, filter, false));
        }

        private static bool FlagsMatch(int memberFlags, int flags)
        {
            if (flags > 0)
            {
                return (memberFlags & flags) == flags;
            }

            if (flags < 0)
            {
                return (memberFlags & -flags) == 0;
            }

            return true;
        }

        public object PerformAction(string action, int flags, object parameter)
        {
            return this.Run<object>(() =>
            {
                switch ((action ?? string.Empty).ToLowerInvariant())
                {
                    case "wmneedsindexevent":
                        return false;
                    case "wmextendedintermediatesave":
                        this.IntermediateSave = true;
                        return null;
                    case "wmobjecttypebulkdescription":
                        TypeDef type = Store.Instance.FindType(Convert.ToString(parameter, CultureInfo.InvariantCulture));
                        return type == null ? null : BulkDescription.Build(type);
                    default:
                        throw Errors.Com(Errors.NotImplemented, "PerformAction: the action '" + action + "' is not known.");
                }
            });
        }

        /// <summary>Licence look-ups always answer "not found".</summary>
        public void GetLicenceInfo(int licenceId, out bool found, out object info)
        {
            found = false;
            info = null;
        }
    }
}
