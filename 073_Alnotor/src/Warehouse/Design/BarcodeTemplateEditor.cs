/*
 * Lets the property grid edit a barcode template string in a single-line dialog. Non-null values
 * that are not strings come back unchanged. Otherwise it gets the editor service, resolves the
 * activity and host with GetDocTypeAndHost, and fills BarcodeTemplateEditorForm with the current
 * text. The edited text is returned only on OK; a cancelled dialog or a missing service falls
 * through to base.EditValue.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace Alnotor.Warehouse.Design
{
    class BarcodeTemplateEditor : EditorBase
    {
        /// <summary>
        /// Copied onto the form before it is shown; false unless a subclass changes it.
        /// </summary>
        protected bool assignEditMode = false;

        /// <summary>
        /// Passed to the form's constructor; true unless a subclass changes it.
        /// </summary>
        protected bool allowTextEdit = true;

        public BarcodeTemplateEditor()
        {
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
			// A null value passes this check, so an unset property can still be edited, starting
			// from null text.
			if (value != null)
            	if (!(value is string))
                	return value;
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc != null)
            {
                IActivity doc;
        		EnvironmentHost host;
        		GetDocTypeAndHost(edSvc, context, out doc, out host);
                BarcodeTemplateEditorForm frm = new BarcodeTemplateEditorForm(allowTextEdit, doc, host);
                frm.AssignEditMode = this.assignEditMode;
				frm.Multiline = false;
                string editValue = value as string;
                frm.EditText = editValue;
                if (edSvc.ShowDialog(frm) == DialogResult.OK)
				{
                    return frm.EditText;
                }
            }
            return base.EditValue(context, provider, value);
        }
    }
}
