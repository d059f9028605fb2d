using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The base of the forms that check an external connection (ConnectorManager opens the one the
	/// connector's ConnectorCheckingFormAttribute names): Initialize hands it the configuration it works
	/// in. Written from its callers.
	/// </summary>
	public class ConnectorCheckingForm : Form
	{
		protected EnvironmentHost envHost;

		public virtual void Initialize(ServerEvents serverEvents, Alnotor.Connectivity.IConnectivityBase connector, string[] methods, EnvironmentHost envHost)
		{
			this.envHost = envHost;
		}
	}

	/// <summary>A form that edits an external call's settings (InvokeAllParamsEditor.CallEditForm).</summary>
	public interface IInvokeAllParamsEditorForm
	{
		InvokeAllParams Params { get; set; }
	}
}
