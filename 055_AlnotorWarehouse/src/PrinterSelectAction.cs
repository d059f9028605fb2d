/*
 * Holds the settings of a visual action for choosing a printer: the prompt, the source of the
 * printer list, and the template naming where the choice is stored. The list source defaults to
 * Bluetooth and the template to {SelectedPrinter}. It holds no logic of its own.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Managers;

namespace Alnotor.Warehouse
{
    [Guid("2D268564-EF8F-4e58-8545-D9CAE3FE4372")]
    [ProgId("Alnotor.Warehouse.PrinterSelectAction")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrinterSelectAction : VisualAction
    {
        private string welcomeText = "Выберите принтер:";
        private PrintersSource printersSource = PrintersSource.Bluetooth;
        private string selectedPrinter = "{SelectedPrinter}";

        public PrinterSelectAction()
            : base()
        {
        }

        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        public PrintersSource PrintersSource
        {
            get { return printersSource; }
            set { printersSource = value; }
        }

        public string SelectedPrinter
        {
            get { return selectedPrinter; }
            set { selectedPrinter = value; }
        }
    }
}
