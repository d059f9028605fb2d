using System;
using System.Collections;
using DevExpress.XtraTreeList;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// What the configuration tree asks of the manager that stands behind each of its nodes (the
    /// node's Tag).
    /// </summary>
    public interface IObjectManager
    {
        /// <summary>The tooltip text for the tree cell under the mouse, or null for none.</summary>
        string GetToolTipInfo(TreeListHitInfo hitInfo);

        /// <summary>The object the node stands for, and its items when it is a collection.</summary>
        object Object { get; }
        IList ContentObject { get; }
        bool IsChanged { get; }
        bool NameEditable { get; }
        /// <summary>The types of object that can be added or pasted under the node.</summary>
        Type[] SupportedChildTypes { get; }
        string GetDisplayText();
        void UpdateView();
        /// <summary>Marks the manager changed and tells its listeners.</summary>
        bool OnChanged();
        bool Save(bool upload);
        void OnChildManagerAdded(IObjectManager om);
        void OnChildManagerRemoved(IObjectManager om);
        bool ExecuteCommand(Command command, IObjectManager contextItem);
    }
}
