/*
 * Print system that names the print job and sets the page range to 0–0 before the base class
 * prints.
 */
using DevExpress.XtraPrinting;

namespace Alnotor.GlyphDesigner
{
    public class LabelPrintingSystem : PrintingSystem
    {
        public LabelPrintingSystem()
            : base()
        {            
        }

        protected override void PrintDocument(System.Drawing.Printing.PrintDocument pd)
        {
            pd.DocumentName = MultiLang.TR.Translate("BLNGng-122", "ZalvaVik - Label");
            pd.PrinterSettings.FromPage = 0;
            pd.PrinterSettings.ToPage = 0;
            base.PrintDocument(pd);
        }
    }
}
