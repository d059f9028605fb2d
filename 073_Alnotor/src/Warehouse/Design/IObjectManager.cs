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
    }
}
