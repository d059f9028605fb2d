using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Shows the connected terminal's id, the code a licence is issued for (menu "Код терминала", and after a run that
    /// found no licence, with the reason as its description).
    /// </summary>
    public class TerminalIdForm : Form
    {
        private readonly Synchronizer synchronizer;
        private readonly Label descriptionLabel = new Label { Location = new Point(12, 12), Size = new Size(360, 40) };
        private readonly TextBox idTextBox = new TextBox { Location = new Point(12, 56), Size = new Size(360, 20), ReadOnly = true };

        public TerminalIdForm(Synchronizer synchronizer)
        {
            this.synchronizer = synchronizer;
            Text = "Код терминала";
            ClientSize = new Size(384, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(297, 86) };
            Controls.AddRange(new Control[] { descriptionLabel, idTextBox, ok });
            AcceptButton = ok;
        }

        public string Description
        {
            get { return descriptionLabel.Text; }
            set { descriptionLabel.Text = value; }
        }

        /// <summary>
        /// The id is read from the terminal when the form opens; a failure is reported through the synchronizer's
        /// WorkCompleted, and the box stays empty.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            idTextBox.Text = synchronizer.GetTerminalId();
        }
    }
}
