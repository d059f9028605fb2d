/*
 * Represents a printer-selection action in the tree. It declares the chosen printer variable to
 * the rest of the design and renders a colored one-line summary of the action, which is built once
 * and cached.
 */
using System;
using System.Collections.Generic;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// менеджер действия выбора принтера
    /// </summary>
    class PrinterSelectActionManager : VisualActionManager
    {
        /// <summary>
        /// Used only to turn PrintersSource into display text.
        /// </summary>
        PrintersSourceEditor printersSourceEditor = new PrintersSourceEditor();

        public PrinterSelectActionManager(PrinterSelectAction action, DocumentTypesHost host)
            : base(action, host)
        { }



        public override List<VarDescription> GetActionVariables() {
            PrinterSelectAction ps = this.Action as PrinterSelectAction;
            List<VarDescription> varList = base.GetActionVariables();

            // The variable is declared only when a printer variable name is set, and it is given
            // the type BluetoothDevice.
            if (!String.IsNullOrEmpty(ps.SelectedPrinter))
                varList.Add(new VarDescription(ps.SelectedPrinter, MultiLang.TR.Translate("BLLnIA-2433", "selected mobile printer"), "BluetoothDevice"));

            return varList;
        }

        string GetRtfText() {
            TextColorizer colorizer = TextColorizer.Current;

            PrinterSelectAction os = this.Action as PrinterSelectAction;
            
            // Braces around the variable name are trimmed, so "{Printer}" is colored as "Printer";
            // the line reads as variable = label (source).
            var res = colorizer.ColorizeVarAuto(os.SelectedPrinter?.Trim(new char[] { '{', '}' }), true)
              + " = " + colorizer.ColorizeBold(MultiLang.TR.Translate("BLLnJw-2434", "Choosing a printer"), true)

                + TemplateTextBox.GetRtfString(string.Format("({0})", printersSourceEditor.GetDisplayText(os.PrintersSource)), true)
                ;
            return res;
        }
        public override string GetColorizedDisplayText() {
            // Built on the first call and reused until RtfText is cleared.
            if (this.RtfText == null)
                this.RtfText = this.GetRtfText();
            return this.RtfText;
        }

    }
}
