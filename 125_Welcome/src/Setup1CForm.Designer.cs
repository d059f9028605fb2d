using System.Drawing;
using System.Windows.Forms;

namespace Welcome
{
	partial class Setup1CForm
	{
		private Label infoLabel;
		private LinkLabel docLink;
		private LinkLabel folderLink;
		private Button closeButton;

		private void InitializeComponent()
		{
			this.infoLabel = new Label();
			this.docLink = new LinkLabel();
			this.folderLink = new LinkLabel();
			this.closeButton = new Button();
			base.SuspendLayout();
			this.infoLabel.Location = new Point(12, 12);
			this.infoLabel.Size = new Size(420, 40);
			this.infoLabel.Text = "Подключите обработки драйвера в «1С:Предприятии», как описано в документации.";
			this.docLink.Location = new Point(12, 60);
			this.docLink.Size = new Size(420, 20);
			this.docLink.Text = "Документация по драйверу";
			this.docLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.docLink_LinkClicked);
			this.folderLink.Location = new Point(12, 86);
			this.folderLink.Size = new Size(420, 20);
			this.folderLink.Text = "Папка с обработками для 1С";
			this.folderLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.folderLink_LinkClicked);
			this.closeButton.DialogResult = DialogResult.OK;
			this.closeButton.Location = new Point(357, 118);
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.Text = "Закрыть";
			base.AcceptButton = this.closeButton;
			base.ClientSize = new Size(444, 153);
			base.Controls.Add(this.infoLabel);
			base.Controls.Add(this.docLink);
			base.Controls.Add(this.folderLink);
			base.Controls.Add(this.closeButton);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Настройка 1С";
			base.ResumeLayout(false);
		}
	}
}
