using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The documents page's "generate" dialog (written from its caller, DocumentsForm: the form is in no
	/// part): one of the configuration's document types is chosen, and OK writes a new document of that type to
	/// the database through the host's connector.
	/// </summary>
	internal class GenerateDocumentForm : Form
	{
		private readonly ComboBox docTypes = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

		public GenerateDocumentForm()
		{
			Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			ok.Click += (s, e) => Host.Connector.SetDocument(new Document((DocumentType)docTypes.SelectedItem));
			Controls.Add(docTypes);
			Controls.Add(ok);
			AcceptButton = ok;
		}

		public EnvironmentHost Host { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			foreach (DocumentType docType in Host.Environment.DocumentTypes)
				docTypes.Items.Add(docType);
			if (docTypes.Items.Count > 0)
				docTypes.SelectedIndex = 0;
		}
	}
}
