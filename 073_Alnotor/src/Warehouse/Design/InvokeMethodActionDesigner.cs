namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer of an external method's call (the model's InvokeMethodAction names it in its [Designer]): the call
	/// as InvokeAllParams, with the editor form the called connector names (its ConnectorCheckingForm, when that form
	/// edits a call's settings). In no part; written from its callers (InvokeMethodActionManager.Edit).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class InvokeMethodActionDesigner : ActionDesignerBase
	{
		public InvokeMethodActionDesigner(InvokeMethodAction action, EnvironmentHost host)
			: base(action, host)
		{
		}

		public InvokeMethodAction Action
		{
			get { return Component as InvokeMethodAction; }
		}

		public InvokeAllParams InvokeParams
		{
			get
			{
				InvokeAllParams result = new InvokeAllParams { ClassName = Action.ClassName, MethodName = Action.MethodName, Parameters = Action.Parameters };
				Alnotor.Connectivity.IConnectivityBase connector = Host.ServerEvents == null ? null : Host.ServerEvents.ConnectivityManager.Connectors.FindById(Action.ClassName);
				if (connector != null)
					foreach (Alnotor.Connectivity.ConnectorCheckingFormAttribute attribute in connector.GetType().GetCustomAttributes(typeof(Alnotor.Connectivity.ConnectorCheckingFormAttribute), true))
						if (typeof(IInvokeAllParamsEditorForm).IsAssignableFrom(attribute.CheckingFormType))
							result.EditorFormType = attribute.CheckingFormType;
				return result;
			}
		}
	}
}
