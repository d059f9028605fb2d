/*
 * Extends the object-set adapter to show a tree as flat spreadsheet rows. ObjectsList holds the
 * visible nodes depth-first: the roots from SelectWithParent(default(T)), with the children of
 * each node in openedObjects inserted right after it, recursively. ChangeOpenState and Open expand
 * or collapse a node, rebuild the rows, clear the cache and update the spreadsheet. GetDataAt
 * decorates the "OCState" and "Name" columns with indentation based on depth, found by walking
 * GetParent, and with expand markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Alnotor.Windows.Controls
{
    public abstract class Spreadsheet_SimpleTreeListAdapter<T> : Spreadsheet_SimpleObjectSetAdapter<T>, ITreeListAdapter
    {
        /// <summary>
        /// Expanded nodes, matched with Contains. A node stays in the list while an ancestor is
        /// collapsed, so reopening the ancestor restores its expansion.
        /// </summary>
        private List<T> openedObjects;

        public abstract IEnumerable<T> SelectWithParent(T parent);

        protected abstract T GetParent(T child);

        /// <summary>
        /// ObjectsList starts out empty and non-null, so rows can be read before any Refresh.
        /// </summary>
        public Spreadsheet_SimpleTreeListAdapter()
        {
            ObjectsList = new List<T>();
            openedObjects = new List<T>();
        }

        /// <summary>
        /// Does not call base.Refresh: it collapses every node, rebuilds the rows from the roots
        /// and sets the last row index itself.
        /// </summary>
        public override void Refresh(Spreadsheet spreadsheet)
        {
            openedObjects.Clear();
            TreeToList();            
            ClearCache();
            spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, ObjectsList.Count -1);
            OnChanged();
        }

        public override object GetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            String PropertyName = spreadsheet.GetDataAdapterColumnName(columnIndex);
            if (PropertyName==null || (PropertyName != "OCState" && PropertyName != "Name"))
                return base.GetDataAt(spreadsheet, rowIndex, columnIndex); 
            else
            {
                T entity = GetRow(rowIndex);
                string parChar; string gap;
                if (PropertyName == "OCState")
                {
                    if (entity == null) return null;
                    parChar = "";
                    gap = "";
                    // Adds one tab to parChar for each ancestor and one fewer to gap. For a node
                    // with a parent and a grandparent, parChar is "\t\t" and gap is "\t".
                    T obj = GetParent(entity);
                    for (int i = 0; obj!= null; i++)
                    {
                        parChar += "\t";
                        if (i > 0) gap += "\t";
                        obj = GetParent(obj);
                    }
                    // A leaf shows nothing at the root and gap + "|" deeper down, so a depth-1
                    // leaf shows "|". A node with children shows "[-]" when expanded and "[+]"
                    // when collapsed, after parChar.
                    if (SelectWithParent(entity).Count() == 0)
                    {
                        if (GetParent(entity) == null) return null;
                        else return gap + "|";
                    } 
                    else
                    {
                        if (openedObjects.Contains(entity)) return parChar + "[-]";
                        else return parChar + "[+]";
                    }
                } 
                else if (PropertyName == "Name")
                {
                    object innerValue = base.GetDataAt(spreadsheet, rowIndex, columnIndex);
                    // Empty values are returned unchanged. Otherwise three spaces are added per
                    // ancestor, so "Item" at depth 2 becomes six spaces followed by "Item".
                    if (innerValue == null || innerValue.ToString().IsEmptyOrNull()) return innerValue;
                    if (entity == null) return innerValue;
                    parChar = "";
                    for (T obj = GetParent(entity); obj != null; obj = GetParent(obj))
                    {
                        parChar += "   ";                        
                    }
                    return parChar + innerValue.ToString();
                }
                else return base.GetDataAt(spreadsheet, rowIndex, columnIndex);
            }
        }

        public void ChangeOpenState(int rowIndex, Spreadsheet spreadsheet)
        {
            T entity = GetRow(rowIndex);
            // Leaves and rows past the end are ignored.
            if (entity == null || SelectWithParent(entity).Count() == 0) return;
            if (!openedObjects.Contains(entity))
            {
                openedObjects.Add(entity);
                // Opening inserts the children in place; closing rebuilds every row from the
                // roots, because the number of visible descendants to remove is not tracked.
                OpenChild(entity);
            }
            else
            {
                openedObjects.Remove(entity);
                TreeToList();
            }
            ClearCache();
            Update(spreadsheet);
            OnChanged();
        }

        /// <summary>
        /// Only expands and never collapses; a node that is already open still gets its cache
        /// cleared and the spreadsheet updated.
        /// </summary>
        public void Open(T location, Spreadsheet spreadsheet)
        {
            if (location == null || SelectWithParent(location).Count() == 0) return;
            if (!openedObjects.Contains(location))
            {
                openedObjects.Add(location);
                OpenChild(location);
            }
            ClearCache();
            Update(spreadsheet);
            OnChanged();
        }

        private void TreeToList()
        {
            ObjectsList.Clear();
            IEnumerable<T> objs = SelectWithParent(default(T));
            foreach (T obj in objs)
            {
                ObjectsList.Add(obj);
                if (openedObjects.Contains(obj)) OpenChild(obj);
            }
        }

        /// <summary>
        /// Returns the number of rows inserted, including those of expanded descendants, so that
        /// later siblings are placed after them. For example, with the parent at index 2, child A
        /// expanded with two children, and child B: A goes to 3, A's children to 4 and 5, B to 6,
        /// and 4 is returned.
        /// </summary>
        private int OpenChild(T parent)
        {
            int index = ObjectsList.IndexOf(parent);
            int iter = 0;
            var children = SelectWithParent(parent);
            foreach (var obj in children)
            {
                ObjectsList.Insert(index + iter + 1, obj);
                iter++;
                if (openedObjects.Contains(obj)) iter += OpenChild(obj);
            }
            return iter;
        }

        /// <summary>
        /// Rebuilds the rows while keeping the current expansion, unlike Refresh, which collapses
        /// everything.
        /// </summary>
        public void UpdateTreeList()
        {
            TreeToList();
            ClearCache();
            OnChanged();
        }

    }
}
