/*
 * Shows a rounded warning hint for a tree list node. When the node's row is laid out, the hint
 * appears on screen just below the row's data area; otherwise it appears at the centre of the tree
 * list. A new ToolTipController is created for every call.
 */
using System;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.Utils;
using System.Drawing;
using System.Windows.Forms;


namespace Alnotor.Warehouse.Design
{
    class TreeListUtil
    {
        public static void ShowBallon(TreeListNode node, string text)
        {
            ToolTipController ballon = new ToolTipController();
            TreeList tl = node.TreeList;
            // The node's row is looked up by the node; it is null when the row is not shown.
            RowInfo rinfo = tl.ViewInfo.RowsInfo[node];
            Point startPoint;
            if (rinfo != null)
            {
                // Places the hint two pixels below the bottom of the row's data cells, converted
                // from control coordinates to screen coordinates.
                startPoint = new Point(rinfo.DataBounds.Left, rinfo.DataBounds.Bottom + 2);
                startPoint = tl.PointToScreen(startPoint);
                ToolTipControlInfo toolTipInfo = new ToolTipControlInfo(node, text);
                toolTipInfo.IconType = ToolTipIconType.Exclamation;
            }
            else
            {
                // Uses the centre of the control: for example, a 400 by 300 tree gives (200, 150)
                // before conversion to screen coordinates.
                startPoint = new Point(tl.Width / 2, tl.Height / 2);
                startPoint = tl.PointToScreen(startPoint);
            }
            ToolTipControllerShowEventArgs showArgs = ballon.CreateShowArgs();
            showArgs.IconType = ToolTipIconType.Exclamation;
            showArgs.Rounded = true;
            showArgs.SelectedControl = tl;
            showArgs.SelectedObject = node;
            showArgs.ToolTip = text;
            ballon.ShowHint(showArgs, startPoint);
        }
    }
}
