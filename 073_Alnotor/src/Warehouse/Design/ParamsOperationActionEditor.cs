/*
 * Provides a modal property editor that maps an operation action's parameter names to values.
 * EditValue goes from the property grid context to the wrapped OperationAction and its activity,
 * then looks up the operation by name. It gathers the allowed keys through GetParametrs and shows
 * ParamsOperationActionEditorForm. On OK, it writes the rebuilt collection back through the
 * property descriptor and tells the host to refresh.
 */
using System;
using System.ComponentModel;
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
	internal class ParamsOperationActionEditor : UITypeEditor 
	{	
		public ParamsOperationActionEditor() : base() 
		{}

		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context ) 
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Returns one FieldName per operation parameter, in parameter order; subclasses override
		/// this to offer a different set of keys.
		/// </summary>
		protected virtual string[] GetParametrs(Operation op)
		{
			string[] par = new string[op.Parameters.Count];
			for (int i = 0; i < op.Parameters.Count; i++)
				par[i] = op.Parameters[i].FieldName;
			return par;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The value is handed back unchanged in any of these cases: it is not a
			// StringEntryCollection, the context does not wrap an OperationAction, or that action
			// has no activity.
			if ((value == null)||(!(value is StringEntryCollection))) 
				return value;
			if (!(context.Instance is EditorPropertiesWrapper))
				return value;
			EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;
			OperationAction action = wrapper.Component as OperationAction;
			if (action == null)
				return value;
			IActivity doc = wrapper.EditorHost.GetActivityByAction(action);
            if (doc == null)
                return value;
			// Without the Windows Forms editor service no dialog can be shown, so the call falls
			// through to the base result.
			IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (wfes != null) {
				IActivity doctype;
				EnvironmentHost host;
				EditorBase.GetDocTypeAndHost(wfes, context, out doctype, out host);
				Operation op = null;
				string[] pr = null;
				if (!String.IsNullOrEmpty(action.OperationName)) {
					op = host.Environment.Operations.FindByName(action.OperationName);
				}
				if (op != null) {
					pr = this.GetParametrs(op);
				}
				// An empty or unknown operation name leaves pr null; an empty array is used
				// instead, so the key combo box simply has no choices.
				if (pr == null) {
					pr = new string[0];
				}
				ParamsOperationActionEditorForm form = new ParamsOperationActionEditorForm(doctype, host);
				form.SetDictionary(value as StringEntryCollection, pr);
				if (wfes.ShowDialog(form) == DialogResult.OK) {
					StringEntryCollection items = form.FillDictionary();
                    context.PropertyDescriptor.SetValue(context.Instance, items);
                    wrapper.EditorHost.NotifyChanged(wrapper.Component);
                    // Обновляем действия у кнопки (в специальной колонке таблицы)
                    wrapper.EditorHost.UpdateTreeList();
				}
			}
			// The base UITypeEditor returns the value it was given; the new collection has already
			// been assigned through the property descriptor.
			return base.EditValue( context, provider, value );
		}
	}
}
