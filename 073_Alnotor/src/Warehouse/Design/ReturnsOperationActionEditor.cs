/*
 * Reuses the parameter mapping editor but offers the operation's return field names as keys, so
 * the same dialog maps an operation's results to values.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using MultiLang;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Alnotor.Parsing;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
    class ReturnsOperationActionEditor : ParamsOperationActionEditor
    {
        public ReturnsOperationActionEditor()
            : base()
            {
            }


        /// <summary>
        /// Builds one FieldName per entry of op.Returns, in order; an operation with no returns
        /// gives an empty array, which leaves the key drop-down empty.
        /// </summary>
        protected override string[] GetParametrs(Operation op)
        {
            string[] par = new string[op.Returns.Count];
            for (int i = 0; i < op.Returns.Count; i++)
                par[i] = op.Returns[i].FieldName;
            return par;
        }
    }
}
