using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The base of the designer's modal type editors: finds the document type or operation and the
	/// EnvironmentHost of the object the property grid edits. Written from its callers.
	/// </summary>
	internal class EditorBase : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		internal static void GetDocTypeAndHost(IWindowsFormsEditorService edSvc, ITypeDescriptorContext context, out IActivity docType, out EnvironmentHost host)
		{
			docType = null;
			host = null;
			EditorPropertiesWrapper editorWrapper = context?.Instance as EditorPropertiesWrapper;
			if (editorWrapper != null)
			{
				host = editorWrapper.EditorHost.EnvironmentHost;
				docType = editorWrapper.EditorHost.GetActivityByAction(editorWrapper.Component as Action);
				return;
			}
			EnvPropertiesWrapper envWrapper = context?.Instance as EnvPropertiesWrapper;
			if (envWrapper != null)
			{
				host = envWrapper.EnvHost;
				docType = envWrapper.Component as IActivity;
			}
		}
	}
}
