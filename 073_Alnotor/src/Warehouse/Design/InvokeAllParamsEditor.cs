/*
 * Opens a modal form for InvokeAllParams values in the property grid. The form type comes from the
 * value's own EditorFormType.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
    class InvokeAllParamsEditor : UITypeEditor
    {
        public InvokeAllParamsEditor() : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
			return UITypeEditorEditStyle.Modal;
        }

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Null and values of other types are returned unchanged without opening any form.
			if (value == null || !(value is InvokeAllParams))
				return value;

			var result = CallEditForm(value as InvokeAllParams);
		    // Null means the dialog was not confirmed, so the value goes to base.EditValue.
		    if (result != null)
                return result;

			return base.EditValue(context, provider, value);
		}

		/// <summary>
		/// Creates the form through its parameterless constructor. The type must be both a Form and
		/// an IInvokeAllParamsEditorForm, or an exception with a translated message is thrown. The
		/// form is shown with Form.ShowDialog rather than the editor service. It returns the form's
		/// Params on OK and null otherwise.
		/// </summary>
		public static InvokeAllParams CallEditForm(InvokeAllParams parms)
		{
			Type editorType = parms.EditorFormType;
			if (editorType == null)
				throw new Exception(MultiLang.TR.Translate(@"BLJUFg-2180", @"The form type for editing external call settings is not set."));

			object formObj = Activator.CreateInstance(editorType);
			if (!(formObj is Form))
				throw new Exception(MultiLang.TR.Translate(@"BLJUFA-2179", @"The specified form type for editing external call settings is not a form."));

		    var frm = formObj as IInvokeAllParamsEditorForm;
			if (frm == null)
			    throw new Exception(MultiLang.TR.Translate(@"BLJUEQ-2178", @"The specified form type for editing external call settings is not an IInvokeAllParamsEditorForm."));

            frm.Params = parms;
			DialogResult res = ((Form)formObj).ShowDialog();
			if (res == DialogResult.OK)
			    return frm.Params;

			return null;
		}
    }
}
