// Stand-in for DevExpress.XtraPrinting (DevExpress printing): only the members the label designer (061) calls.
// DialogRunner shows a common dialog (MSFontEditor's font dialog) as WinForms does.
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Native
{
    public static class DialogRunner
    {
        public static DialogResult ShowDialog(CommonDialog dialog)
        {
            return dialog.ShowDialog();
        }
    }
}

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// The surface a brick draws on; GdiGraphics is the one over a GDI+ Graphics (061's PrintBrick).
    /// </summary>
    public interface IGraphics
    {
    }

    public class GdiGraphics : IGraphics
    {
        public GdiGraphics(System.Drawing.Graphics graphics)
        {
            Graphics = graphics;
        }

        public System.Drawing.Graphics Graphics { get; private set; }
    }

    /// <summary>
    /// A brick of a printed document that draws itself (DrawObject) in its rectangle; whether it may be split
    /// across pages.
    /// </summary>
    public class VisualBrick
    {
        public virtual bool Separable { get; set; }

        public virtual bool SeparableHorz { get; set; }

        public virtual bool SeparableVert { get; set; }

        protected virtual void DrawObject(IGraphics gr, System.Drawing.RectangleF rect)
        {
        }
    }

    /// <summary>
    /// The printing system: a document is printed through PrintDocument (061's LabelPrintingSystem sets its name and
    /// pages first), after StartPrint (061's PrintingService names the document there).
    /// </summary>
    public class PrintingSystem
    {
        protected virtual void PrintDocument(System.Drawing.Printing.PrintDocument pd)
        {
            pd.Print();
        }

        /// <summary>Who holds the printing system (the services it asks for when printing starts).</summary>
        public System.ComponentModel.ISite Site { get; set; }

        public bool ShowMarginsWarning { get; set; } = true;

        /// <summary>Told before a document prints, with the document.</summary>
        public event PrintDocumentEventHandler StartPrint;

        internal void OnStartPrint(System.Drawing.Printing.PrintDocument pd)
        {
            if (StartPrint != null)
                StartPrint(this, new PrintDocumentEventArgs(pd));
        }
    }

    public delegate void PrintDocumentEventHandler(object sender, PrintDocumentEventArgs e);

    public class PrintDocumentEventArgs : System.EventArgs
    {
        public PrintDocumentEventArgs(System.Drawing.Printing.PrintDocument printDocument)
        {
            PrintDocument = printDocument;
        }

        public System.Drawing.Printing.PrintDocument PrintDocument { get; private set; }
    }
}
