/*
 * Opens a modal dialog from the property grid to edit a TableBlock value. It returns the edited
 * block when the user confirms with OK, and the original value otherwise. Before showing the
 * dialog it gathers an activity and a host, and prefers a document type found by walking up from
 * the first selected tree node.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Grid;


namespace Alnotor.Warehouse.Design
{
    class FormattedPageTableEditor : EditorBase
    {
        public FormattedPageTableEditor()
        {
        }


        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var tableBlock = value as TableBlock;
            // Values that are not a TableBlock pass through unedited.
            if (tableBlock == null)
                return value;

            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            if (edSvc != null)
            {
                IActivity document = null;
                EnvironmentHost env = null;
                // Fills document and env from the editor service and context; the tree walk below
                // may replace document.
                GetDocTypeAndHost(edSvc, context, out document,out env);
                if (env != null)
                {
                    if (env.TreeList.Selection.Count > 0)
                    {
                        TreeListNode node = env.TreeList.Selection[0];
                        // Climbs toward the root until a node's manager is a DocumentTypeManager.
                        // If no such node is found, document keeps the value set above.
                        while (node != null)
                        {
                            DocumentTypeManager manager = env.GetManager(node) as DocumentTypeManager;
                            if (manager != null)
                            {
                                document = manager.DocumentType;
                                break;
                            }
                            node = ObjectManager.GetParentNode(node, manager);
                        }
                    }
                }

                // env may still be null here, and it is passed on as is.
                FormattedPageTableForm form = new FormattedPageTableForm(tableBlock, env, document);
                if (edSvc.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
                    return form.TableBlock;
            }
            // Reached on Cancel or when no editor service is available.
            return value;
        }
    }
}
