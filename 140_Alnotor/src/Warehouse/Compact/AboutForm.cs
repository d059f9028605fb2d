namespace Alnotor.Warehouse.Compact
{
    using System.Windows.Forms;
    using Alnotor.CompactForms;

    /// <summary>
    /// The about screen BaseMenu's AboutAction shows: the program's version and the device's id; Escape or Enter goes
    /// back. Written from its caller (in no part).
    /// </summary>
    public class AboutForm : Alnotor.CompactForms.FormControl
    {
        private readonly Alnotor.CompactForms.Label infoLabel = new Alnotor.CompactForms.Label();

        public AboutForm()
        {
            infoLabel.Dock = DockStyle.Fill;
            infoLabel.Text = LR.Get("Version") + ": " + MainApp.ProgramVersion + "\r\n" + LR.Get("Device ID") + ": " + CommonDevice.GetDeviceId();
            Controls.Add(infoLabel);
        }

        public override void Form_KeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                Close();
            }
        }
    }
}
