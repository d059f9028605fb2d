/*
 * Describes menu entries and an observable collection of them. Each new MenuItem gets an id
 * packing its group number into the high bits and a per-group running count into the low 16 bits,
 * from a static counter shared by all items. MenuItemCollection wraps CollectionBase, skips
 * duplicate instances in Add, finds items by id, title or tag, removes by id or group, and raises
 * Added and Removed from the CollectionBase completion hooks and Cleared after a clear.
 */
using Android.Graphics.Drawables;
using Android.Views;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Alnotor.CompactForms
{
    public class MenuItem
    {
        /// <summary>
        /// Group values become the high half of ItemId, so they set id ranges, e.g. ScanAction (2)
        /// ids start at 2 &lt;&lt; 16 = 131072.
        /// </summary>
        public enum Group
        {
            None = 0,
            KeyJumps = 1,
            ScanAction = 2,
            DocumentSelectionForm = 3,
            ItemsViewAction = 4,
            Camera = 5,
            Main = 6,
            Main1 = 7,
            Main2 = 8,
            ActionForm = 9,
            SettingsForm = 10,
            AppSelectionForm = 11,
            InHeaderWorkflow = 12,
            InHeaderCommon = 13,
            Debug = 99,
            Free = 101
        }

        public MenuItem(string strTitle)
            : this(Group.None, strTitle)
        { }

        public MenuItem(Group group, string strTitle)
            : this(group, 0, strTitle, Color.Empty)
        { }


        /// <summary>
        /// Maps a group number to the next low-half count; being static, counts are shared by every
        /// collection and are never reset, and it has no lock, so items are created one at a time.
        /// </summary>
        private static readonly Dictionary<int, int> _dictGroupNextItem = new Dictionary<int, int>();
        public bool Enabled = true;

        public MenuItem(Group group
                        , int nOrder
                        , string strTitle
                        , Color foreColor
                        )
        {
            // Trace: the first item of group 2 gets (2 << 16) + 0 = 131072 and stores 1, the next
            // gets 131073; after 65536 items of one group the count reaches into the group bits.
            GroupId = (int)group;
            int nNextItem = 0;

            // Both branches compute the id the same way; they differ only in updating versus
            // adding the dictionary entry.
            if (_dictGroupNextItem.TryGetValue(GroupId, out nNextItem))
            {
                ItemId = (GroupId << 16) + (nNextItem);
                ++nNextItem;
                _dictGroupNextItem[GroupId] = nNextItem;
            }
            else
            {
                ItemId = (GroupId << 16) + (nNextItem);
                ++nNextItem;
                _dictGroupNextItem.Add(GroupId, nNextItem);
            }

            Order = nOrder;
            Title = strTitle;
            ForeColor = foreColor;
        }

        public Drawable Icon;
        public int GroupId;
        public int ItemId;
        public int Order;
        public string Title;
        public Object Tag;

        public Color ForeColor;

        public override string ToString()
        {
            return Title;
        }

        public class MenuItemCollection : CollectionBase
        {
            protected override void OnInsertComplete(int index, Object value)
            {
                if (Added != null)
                {
                    Added(this, new MenuItemCollectionEventArgs(value as MenuItem));
                }
                base.OnInsertComplete(index, value);
            }

            protected override void OnRemoveComplete(int index, Object value)
            {
                if (Removed != null)
                {
                    Removed(this, new MenuItemCollectionEventArgs(value as MenuItem));
                }
                base.OnRemoveComplete(index, value);
            }

            /// <summary>
            /// Appends only when this instance is not already listed but returns its id either way,
            /// so a repeated Add raises no Added event.
            /// </summary>
            public virtual int Add(MenuItem item)
            {
                if (!List.Contains(item))
                {
                    List.Add(item);
                }
                return item.ItemId;
            }

            /// <summary>
            /// Unlike Add, always appends the newly built item, which draws the next id of its
            /// group.
            /// </summary>
            public virtual MenuItem AddItem(Group group, string strTitle)
            {
                MenuItem item = new MenuItem(group, strTitle);
                List.Add(item);
                return item;
            }

            public virtual void AddRange(MenuItem[] listItems)
            {
                foreach (var item in listItems)
                {
                    Add(item);
                }
            }

            public virtual void Insert(int index, MenuItem item)
            {
                List.Insert(index, item);
            }

            public virtual int IndexOf(MenuItem item)
            {
                return List.IndexOf(item);
            }

            public virtual bool Contains(MenuItem item)
            {
                return List.Contains(item);
            }

            /// <summary>
            /// Removes first item with same itemId
            /// </summary>
            public virtual void Remove(int nItem)
            {
                // Finds the first item in list order whose ItemId matches and removes it through
                // Remove(MenuItem), so Removed fires once; an unknown id does nothing.
                MenuItem removeItem = null;
                foreach(MenuItem item in List)
                {
                    if (item.ItemId == nItem)
                    {
                        removeItem = item;
                        break;
                    }
                }

                if (removeItem != null)
                {
                    Remove(removeItem);
                }
            }

            /// <summary>
            /// Removes first item with same instance
            /// </summary>
            public virtual void Remove(MenuItem item)
            {
                // Checking Contains first makes removing an absent item a quiet no-op.
                if (List.Contains(item))
                {
                    List.Remove(item);
                }
            }

            public virtual void RemoveGroup(Group group)
            {
                RemoveGroup((int)group);
            }

            public virtual void RemoveGroup(int nGroup)
            {
                //save as list for changing
                List<MenuItem> listExisting = new List<MenuItem>();
                foreach (MenuItem item in List)
                {
                    if (item.GroupId == nGroup)
                    {
                        listExisting.Add(item);
                    }
                }

                // Each removal goes through Remove(MenuItem), so listeners get one Removed event
                // per item of the group.
                foreach(var item in listExisting)
                {
                    Remove(item);
                }
            }

            public virtual MenuItem this[int index]
            {
                get
                {
                    // Indexes at or past Count return null instead of throwing; a negative index
                    // is passed on to List unchanged.
                    if (index >= Count)
                        return null;
                    return List[index] as MenuItem;
                }
            }

            public virtual MenuItem FindItem(IMenuItem iMenuItem)
            {
                foreach (MenuItem item in List)
                {
                    // Matches a platform IMenuItem only when both its group id and item id equal
                    // this item's.
                    if (item.GroupId == iMenuItem.GroupId && item.ItemId == iMenuItem.ItemId)
                        return item;
                }

                return null;
            }

            public virtual MenuItem FindItemById(int id)
            {
                foreach (MenuItem item in List)
                {
                    if (item.ItemId == id)
                        return item;
                }
                return null;
            }

            /// <summary>
            /// Collects every item with an equal title into a new collection, which has no
            /// listeners yet; no match gives an empty collection.
            /// </summary>
            public MenuItemCollection FindItemByTitle(string title)
            {
                MenuItemCollection list = new MenuItemCollection();
                foreach (MenuItem item in List)
                {
                    if (item.Title == title)
                    {
                        list.Add(item);
                    }
                }
                return list;
            }

            public MenuItemCollection FindItemByTag(object tag)
            {
                MenuItemCollection list = new MenuItemCollection();
                foreach (MenuItem item in List)
                {
                    // Tags are compared by reference, so two equal boxed values or separately
                    // built equal strings do not match.
                    if (item.Tag == tag)
                    {
                        list.Add(item);
                    }
                }
                return list;
            }


            #region EVENTS

            /// <summary>
            /// Occurs when a new item gets added to collection
            /// </summary>
            public event MenuItemCollectionEventHandler Added;

            /// <summary>
            /// Occurs when an item is removed from collection.
            /// </summary>
            public event MenuItemCollectionEventHandler Removed;

            protected override void OnClearComplete()
            {
                // Clearing raises only Cleared, not a Removed per item, so listeners tracking
                // items must handle both events.
                base.OnClearComplete();
                if (Cleared != null)
                {
                    Cleared(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Occurs when the collection is cleared.
            /// </summary>
            public event EventHandler Cleared;

            #endregion EVENTS
        }//END > MenuItemCollection

        public delegate void MenuItemCollectionEventHandler(object sender, MenuItemCollectionEventArgs e);

        public class MenuItemCollectionEventArgs : EventArgs
        {
            public MenuItemCollectionEventArgs(MenuItem item)
            {
                this.Item = item;
            }

            public MenuItem Item { get; }
        }
    }
}
