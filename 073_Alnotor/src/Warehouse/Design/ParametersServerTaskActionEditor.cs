using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The property grid's editor of a server task's input parameters (ServerTaskDesigner's Parameters; in no part,
	/// written from its caller): the name and value pairs in the pairs dialog an operation call's parameters use
	/// (ParamsOperationActionEditorForm), with no names offered; OK gives the edited pairs, a row without a name left
	/// out; Cancel keeps them.
	/// </summary>
	internal class ParametersServerTaskActionEditor : EditorBase
	{
		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			StringEntryCollection parameters = value as StringEntryCollection;
			if (service == null || parameters == null)
				return value;
			IActivity activity;
			EnvironmentHost host;
			GetDocTypeAndHost(service, context, out activity, out host);
			ParamsOperationActionEditorForm form = new ParamsOperationActionEditorForm(activity, host);
			StringEntryCollection edited = new StringEntryCollection();
			edited.AddRange(parameters);
			form.SetDictionary(edited, new string[0]);
			if (service.ShowDialog(form) != System.Windows.Forms.DialogResult.OK)
				return value;
			return form.FillDictionary();
		}
	}
}
