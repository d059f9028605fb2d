using System.Drawing;
using System.Windows.Forms;

namespace _1CBaseSelector
{
	partial class MainForm
	{
		private Label basesLabel;
		private ComboBox basesComboBox;
		private Label versionsLabel;
		private ComboBox versionsComboBox;
		private Button okButton;
		private Button cancelButton;

		private void InitializeComponent()
		{
			this.basesLabel = new Label();
			this.basesComboBox = new ComboBox();
			this.versionsLabel = new Label();
			this.versionsComboBox = new ComboBox();
			this.okButton = new Button();
			this.cancelButton = new Button();
			base.SuspendLayout();
			this.basesLabel.Location = new Point(12, 15);
			this.basesLabel.Size = new Size(110, 20);
			this.basesLabel.Text = "Конфигурация:";
			this.basesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.basesComboBox.Location = new Point(128, 12);
			this.basesComboBox.Size = new Size(300, 21);
			this.basesComboBox.SelectedIndexChanged += new System.EventHandler(this.basesComboBox_SelectedIndexChanged);
			this.versionsLabel.Location = new Point(12, 45);
			this.versionsLabel.Size = new Size(110, 20);
			this.versionsLabel.Text = "Платформа 1С:";
			this.versionsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.versionsComboBox.Location = new Point(128, 42);
			this.versionsComboBox.Size = new Size(300, 21);
			this.okButton.Location = new Point(272, 76);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "ОК";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(353, 76);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Text = "Отмена";
			base.AcceptButton = this.okButton;
			base.CancelButton = this.cancelButton;
			base.ClientSize = new Size(440, 111);
			base.Controls.Add(this.basesLabel);
			base.Controls.Add(this.basesComboBox);
			base.Controls.Add(this.versionsLabel);
			base.Controls.Add(this.versionsComboBox);
			base.Controls.Add(this.okButton);
			base.Controls.Add(this.cancelButton);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Подключение промежуточной конфигурации";
			base.ResumeLayout(false);
		}
	}
}
