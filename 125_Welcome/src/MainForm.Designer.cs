using System.Drawing;
using System.Windows.Forms;

namespace Welcome
{
	partial class MainForm
	{
		private Label headerLabel;
		private LinkLabel driverDocLabel;
		private LinkLabel oneCfolderLabel;
		private LinkLabel linkSetup1C;
		private LinkLabel licenseManagerLabel;
		private LinkLabel techSupportLabel;

		private void InitializeComponent()
		{
			this.headerLabel = new Label();
			this.driverDocLabel = new LinkLabel();
			this.oneCfolderLabel = new LinkLabel();
			this.linkSetup1C = new LinkLabel();
			this.licenseManagerLabel = new LinkLabel();
			this.techSupportLabel = new LinkLabel();
			base.SuspendLayout();
			this.headerLabel.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
			this.headerLabel.Location = new Point(12, 12);
			this.headerLabel.Size = new Size(500, 48);
			this.driverDocLabel.Location = new Point(12, 72);
			this.driverDocLabel.Size = new Size(500, 20);
			this.driverDocLabel.Text = "Документация по драйверу";
			this.driverDocLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.driverDocLabel_LinkClicked);
			this.oneCfolderLabel.Location = new Point(12, 98);
			this.oneCfolderLabel.Size = new Size(500, 20);
			this.oneCfolderLabel.Text = "Обработки для 1С";
			this.oneCfolderLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.oneCfolderLabel_LinkClicked);
			this.linkSetup1C.Location = new Point(12, 124);
			this.linkSetup1C.Size = new Size(500, 20);
			this.linkSetup1C.Text = "Настройка 1С";
			this.linkSetup1C.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkSetup1C_LinkClicked);
			this.licenseManagerLabel.Location = new Point(12, 150);
			this.licenseManagerLabel.Size = new Size(500, 20);
			this.licenseManagerLabel.Text = "Менеджер лицензий";
			this.licenseManagerLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.licenseManagerLabel_LinkClicked);
			this.techSupportLabel.Location = new Point(12, 176);
			this.techSupportLabel.Size = new Size(500, 20);
			this.techSupportLabel.Text = "Техническая поддержка";
			this.techSupportLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.techSupportLabel_LinkClicked);
			base.ClientSize = new Size(524, 210);
			base.Controls.Add(this.headerLabel);
			base.Controls.Add(this.driverDocLabel);
			base.Controls.Add(this.oneCfolderLabel);
			base.Controls.Add(this.linkSetup1C);
			base.Controls.Add(this.licenseManagerLabel);
			base.Controls.Add(this.techSupportLabel);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Начало работы";
			base.ResumeLayout(false);
		}
	}
}
