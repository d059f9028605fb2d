/*
 * Sends TextWriter output to a Windows Forms control by replacing the control's whole Text with
 * each written string, so only the latest message is shown.
 */
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace Alnotor.Warehouse.Design
{
    class ControlTextWriter : TextWriter
    {
        Control textBox;

        public ControlTextWriter(Control textBox)
        {
            this.textBox = textBox;
        }

        public override void Write(string value)
        {
            textBox.Text = value;
        }

        public override void WriteLine(string value)
        {
            textBox.Text = value;
            // Pumps pending window messages so the control repaints even while the caller keeps
            // the UI thread busy.
            Application.DoEvents();
        }

        public override Encoding Encoding
        {
            get { return Encoding.Unicode; }
        }
    }
}
