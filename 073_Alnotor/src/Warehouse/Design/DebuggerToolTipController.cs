/*
 * Supplies tooltips for tree list cells in the debugger: when the mouse is over a cell whose node
 * Tag implements IObjectManager, that object builds the text from the hit info, and null or empty
 * text shows no tooltip.
 */
#region Using directives

using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using DevExpress.Utils;

#endregion

namespace Alnotor.Warehouse.Design
{
    internal class DebuggerToolTipController : ToolTipController
    {

        protected override void OnGetActiveObjectInfo(DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            TreeList tree = e.SelectedControl as TreeList;
            if (tree == null) return;
            TreeListHitInfo hi = tree.CalcHitInfo(e.ControlMousePosition);
            if (hi.HitInfoType != HitInfoType.Cell) return;
            if (hi.Node.Tag is IObjectManager == false)
                return;
            IObjectManager obj = hi.Node.Tag as IObjectManager;
            string text = obj.GetToolTipInfo(hi);

            if (string.IsNullOrEmpty(text))
                return;
            // The same text serves as both the tooltip object and its displayed content.
            e.Info = new ToolTipControlInfo(text, text, true, ToolTipIconType.Information);
        }
    }
}
