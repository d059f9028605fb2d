/*
 * Declares a visual printing action that holds a welcome text, the kind of printer source and the
 * selected printer. It has no behaviour beyond storing them.
 */
using MultiLang;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL7-g-491", "Printer selection")]
    [ml_DisplayGroup("BLL7-g-490", "Print")]
    [Alnotor.Warehouse.Design.Icon("Принтеры")]
    public class PrinterSelectAction : VisualAction
    {
        public PrinterSelectAction() : base()
        {
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }
        /// <summary>
        /// The default caption comes from TR.Translate and is evaluated for each new instance.
        /// </summary>
        string welcomeText = TR.Translate("AZA3CA-35", "Selected printer");


        [Editor("Alnotor.Warehouse.Design.PrintersSourceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.PrintersSourceConverter, Alnotor.ZalvaVik.Design")]
        public PrintersSource PrintersSource
        {
            get { return printersSource; }
            set { printersSource = value; }
        }
        /// <summary>
        /// The printer source defaults to PrintersSource.Bluetooth until the designer picks another
        /// value.
        /// </summary>
        PrintersSource printersSource = PrintersSource.Bluetooth;

        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string SelectedPrinter
        {
            get { return selectedPrinter; }
            set { selectedPrinter = value; }
        }
        /// <summary>
        /// SelectedPrinter starts as the literal text {SelectedPrinter} and is edited with the
        /// non-editable text editor. Nothing here substitutes a value for the braces.
        /// </summary>
        string selectedPrinter = "{SelectedPrinter}";
    }
}
