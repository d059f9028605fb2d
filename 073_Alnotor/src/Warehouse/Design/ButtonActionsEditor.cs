using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The property grid's editor of a question action's buttons (QuestionActionDesigner's Buttons; in no part,
	/// written from its caller): the buttons and the other actions of the action's activity they can lead to in
	/// ButtonActionsEditorForm, as the action's node edits them (QuestionActionManager.Edit); OK gives the edited
	/// buttons, Cancel keeps them.
	/// </summary>
	internal class ButtonActionsEditor : EditorBase
	{
		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			IActivity activity;
			EnvironmentHost host;
			GetDocTypeAndHost(service, context, out activity, out host);
			Action action = ((context.Instance as EditorPropertiesWrapper)?.Component ?? (context.Instance as EnvPropertiesWrapper)?.Component) as Action;
			if (service == null || host == null || action == null)
				return value;
			ButtonActionsEditorForm form = new ButtonActionsEditorForm(host.DocumentTypesHost.GetActivityByAction(action), host, host.IsActionInDocument(action));
			form.SetKeyToActionCollection((KeyToActionCollection)value, host.DocumentTypesHost.GetAvaibleDirections(action));
			if (service.ShowDialog(form) != System.Windows.Forms.DialogResult.OK)
				return value;
			return form.GetKeyToActionCollection();
		}
	}
}
