using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The check of an external connection (ConnectorManager's test, where the connector names no form of its
	/// own): one of its methods is called on the server with the parameters typed ("connectorId:method", as
	/// SqlServerConnectorCheckingForm calls it) and the answer shown. In no part; written from its caller.
	/// </summary>
	public class ExternalMethodInvokationForm : ConnectorCheckingForm
	{
		private readonly StorageConnector storageConnector;
		private Alnotor.Connectivity.IConnectivityBase connector;
		private readonly ComboBox methods = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox parameters = new TextBox { Dock = DockStyle.Top };
		private readonly TextBox result = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

		public ExternalMethodInvokationForm(StorageConnector storageConnector)
		{
			this.storageConnector = storageConnector;
			Button invoke = new Button { Text = MultiLang.TR.Translate("BLJVaA-2195", "Invoke"), Dock = DockStyle.Bottom };
			invoke.Click += delegate { Invoke(); };
			Controls.Add(result);
			Controls.Add(parameters);
			Controls.Add(methods);
			Controls.Add(invoke);
		}

		public override void Initialize(ServerEvents serverEvents, Alnotor.Connectivity.IConnectivityBase connector, string[] methods, EnvironmentHost envHost)
		{
			base.Initialize(serverEvents, connector, methods, envHost);
			this.connector = connector;
			Text = connector.Id;
			this.methods.Items.AddRange(methods);
			if (methods.Length > 0)
				this.methods.SelectedIndex = 0;
		}

		private void Invoke()
		{
			try
			{
				result.Text = storageConnector.InvokeRemoteMethod(connector.Id + ":" + methods.SelectedItem, parameters.Text);
			}
			catch (Exception ex)
			{
				result.Text = ex.Message;
			}
		}
	}
}
