using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// The program's name and version (menu "О программе").
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            Text = "О программе";
            ClientSize = new Size(360, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Label label = new Label
            {
                Text = Resource.УтилитаПакетногоОбменаСТерминаламиСбораДанных + "\r\n" + Assembly.GetExecutingAssembly().GetName().Version,
                Location = new Point(12, 12),
                Size = new Size(336, 50)
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 76) };
            Controls.AddRange(new Control[] { label, ok });
            AcceptButton = ok;
        }
    }
}
