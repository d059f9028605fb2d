using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The scanner box of a form (FormControl.Scanner): it shows the code typed or scanned so far and offers
    /// each scan the form's listeners left unhandled to its own BarcodeCaptured handlers. Written from its
    /// callers.
    /// </summary>
    public class BarcodeScanner : Control
    {
        public event System.EventHandler<Barcoding.ScanEventArgs> BarcodeCaptured;

        public void ProcessBarcode(Barcoding.ScanEventArgs scanArgs)
        {
            Text = scanArgs.BarcodeString;
            if (BarcodeCaptured != null)
                BarcodeCaptured(this, scanArgs);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            FormControl form = Parent as FormControl;
            string text = form != null && !string.IsNullOrEmpty(form.Barcode) ? form.Barcode : Text;
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }
    }
}
