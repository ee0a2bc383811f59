// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// object collections (WMObjects) and relations (WMObjectRelation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PRINEMEXLib.Server
{
    /// <summary>
    /// A collection of objects. GetValues(count, offset, columns) answers object[column, row]; an offset of 0
    /// continues where the previous call stopped, and a call with no rows left throws 0x8004159F.
    /// </summary>
    internal sealed class ObjectsImpl : WMObjects
    {
        private readonly Session session;
        private readonly List<Item> items;
        private int cursor;

        public ObjectsImpl(Session session, IEnumerable<Item> items)
        {
            this.session = session;
            this.items = items.ToList();
        }

        public int Count
        {
            get { return this.session.Run(() => this.items.Count); }
        }

        public WMObject Item(int index)
        {
            return this.session.Run(() =>
            {
                if (index < 0 || index >= this.items.Count)
                {
                    throw Errors.Com(Errors.InvalidArgument, "Item: the index " + index + " is out of range (count " + this.items.Count + ").");
                }

                return this.session.Wrap(this.items[index]);
            });
        }

        public object GetValues(int count, int offset, object columns)
        {
            return this.session.Run<object>(() =>
            {
                List<string> names = ObjectImpl.NameList(columns);
                int start = offset > 0 ? offset : this.cursor;
                if (start >= this.items.Count)
                {
                    throw Errors.Com(Errors.NoObjects, "GetValues: there are no more objects.");
                }

                int rows = Math.Max(0, Math.Min(count, this.items.Count - start));
                var result = new object[names.Count, rows];
                for (int row = 0; row < rows; row++)
                {
                    Item item = this.items[start + row];
                    for (int column = 0; column < names.Count; column++)
                    {
                        object value;
                        result[column, row] = item.TryGetValue(names[column], this.session.User.Id, out value) ? value : null;
                    }
                }

                this.cursor = start + rows;
                return result;
            });
        }

        public void Clear()
        {
            this.session.Run(() =>
            {
                this.items.Clear();
                this.cursor = 0;
            });
        }

        public IEnumerator GetEnumerator()
        {
            List<WMObject> snapshot = this.session.Run(() => this.items.Select(this.session.Wrap).ToList());
            return snapshot.GetEnumerator();
        }
    }

    /// <summary>
    /// A relation: the access rights or copy rights of a document or directory (which Insert2, Update2 and Delete2
    /// change under the object's lock), or a fixed list (the groups of a user, the member of an access right).
    /// </summary>
    internal sealed class RelationImpl : WMObjectRelation
    {
        private const int RightsMask = 0x00FFFFFF;
        private const int DocCopyRight = 0x01000000;
        private const int DirCopyRight = 0x02000000;

        private readonly Session session;
        private readonly FsNode node;
        private readonly bool copyRights;
        private readonly List<Item> fixedItems;

        public RelationImpl(Session session, FsNode node, bool copyRights)
        {
            this.session = session;
            this.node = node;
            this.copyRights = copyRights;
        }

        public RelationImpl(Session session, IEnumerable<Item> items)
        {
            this.session = session;
            this.fixedItems = items.ToList();
        }

        private List<Item> Items
        {
            get
            {
                if (this.fixedItems != null)
                {
                    return this.fixedItems;
                }

                return (this.copyRights ? this.node.CopyRights : this.node.AccessRights).Cast<Item>().ToList();
            }
        }

        public int Count
        {
            get { return this.session.Run(() => this.Items.Count); }
        }

        public WMObject Item(int index)
        {
            return this.session.Run(() =>
            {
                List<Item> items = this.Items;
                if (index < 0 || index >= items.Count)
                {
                    throw Errors.Com(Errors.InvalidArgument, "Item: the index " + index + " is out of range (count " + items.Count + ").");
                }

                return this.session.Wrap(items[index]);
            });
        }

        public object GetValues(object columns)
        {
            return this.session.Run<object>(() =>
            {
                List<string> names = ObjectImpl.NameList(columns);
                List<Item> items = this.Items;
                var result = new object[names.Count, items.Count];
                for (int row = 0; row < items.Count; row++)
                {
                    for (int column = 0; column < names.Count; column++)
                    {
                        object value;
                        result[column, row] = items[row].TryGetValue(names[column], this.session.User.Id, out value) ? value : null;
                    }
                }

                return result;
            });
        }

        public void Insert2(WMObject item, int rights)
        {
            this.session.Run(() => this.Change(item, rights, false));
        }

        public void Update2(WMObject item, int rights)
        {
            this.session.Run(() => this.Change(item, rights, false));
        }

        public void Delete2(WMObject item, int rights)
        {
            this.session.Run(() => this.Change(item, rights, true));
        }

        /// <summary>Adds rights (positive), removes rights (negative) or deletes the member's entries.</summary>
        private void Change(WMObject item, int rights, bool delete)
        {
            if (this.node == null)
            {
                throw Errors.Com(Errors.NotImplemented, "The relation cannot be changed.");
            }

            if (!this.node.IsOwnedBy(this.session.User.Id))
            {
                throw Errors.Com(Errors.ComponentNotLocked, "The rights of '" + this.node.Path + "' are not locked (LockRights).");
            }

            var impl = item as ObjectImpl;
            Item member = impl == null ? null : impl.Item;
            if (!(member is UserDef) && !(member is GroupDef))
            {
                throw Errors.Com(Errors.InvalidArgument, "The rights can only be given to a user or a group.");
            }

            bool remove = rights < 0;
            int value = remove ? -rights : rights;
            List<AccessEntry> entries = this.copyRights ? this.node.CopyRights : this.node.AccessRights;
            var kinds = new List<int>();
            if (!this.copyRights)
            {
                kinds.Add(0);
            }
            else
            {
                if ((value & DocCopyRight) != 0)
                {
                    kinds.Add((int)WMAccessRightFlag.IsCopyAccessRightForFile);
                }

                if ((value & DirCopyRight) != 0)
                {
                    kinds.Add((int)WMAccessRightFlag.IsCopyAccessRightForFolder);
                }

                if (kinds.Count == 0)
                {
                    if (delete || remove)
                    {
                        kinds.Add((int)WMAccessRightFlag.IsCopyAccessRightForFile);
                        kinds.Add((int)WMAccessRightFlag.IsCopyAccessRightForFolder);
                    }
                    else
                    {
                        kinds.Add((int)WMAccessRightFlag.IsCopyAccessRightForFile);
                    }
                }
            }

            foreach (int kind in kinds)
            {
                AccessEntry entry = entries.FirstOrDefault(e => e.Member == member && (!this.copyRights || (e.Flags & kind) != 0));
                if (delete)
                {
                    if (entry != null)
                    {
                        entries.Remove(entry);
                    }
                }
                else if (remove)
                {
                    if (entry != null)
                    {
                        entry.Rights &= ~(value & RightsMask);
                    }
                }
                else if (entry == null)
                {
                    entries.Add(new AccessEntry { Id = Store.Instance.NextId(), Member = member, Rights = value & RightsMask, Flags = kind, IsCopyRight = this.copyRights });
                }
                else
                {
                    entry.Rights |= value & RightsMask;
                }
            }
        }
    }
}
