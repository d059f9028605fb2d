/*
 * Property-grid editor for a printer connection string. It runs the base editor, then copies a
 * changed value onto the printer supplied by the edited object and adjusts related settings.
 * Choosing "Печать в изображение" gives the printer that name, clears its device-mode data and
 * asks for an output folder. Any other value clears the image folder and shows a warning when the
 * value looks like a network-share path.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    class GenericPathEditor : PrinterPathEditorBase
    {
        public GenericPathEditor()
        {
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The incoming value is cast before the base editor runs so it can be compared with
            // the result; a non-string value throws InvalidCastException here.
            string oldVal = (string)value;
            string newVal = base.EditValue(context, provider, value) as string;

            // This check runs before the old and new values are compared, so an instance of any
            // other type fails even when nothing was changed.
            IGenericPrinterPathEditorObjectInstance objectInstance = context.Instance as IGenericPrinterPathEditorObjectInstance;
            // При использовании не правильно передается объект. Может стать null.
            if (objectInstance == null)
                throw new InvalidOperationException(
                    "Ошибка использования GenericPathEditor.");
            Printer printer = objectInstance.GetEditPrinter();

            // Printer fields are written only when the value changed; otherwise the result of the
            // base editor is returned untouched.
            if (oldVal != newVal)
            {
                printer.ConnectionString = newVal;
                if (newVal == "Печать в изображение")
                {
                    printer.PrinterName = "Печать в изображение";
                    printer.DevModeData = null;

                    FolderBrowser2 browser = new FolderBrowser2();
                    // Cancelling the folder dialog leaves DirPrintLabelImage at its previous
                    // value.
                    if (browser.ShowDialog(null) == System.Windows.Forms.DialogResult.OK)
                        printer.DirPrintLabelImage = browser.DirectoryPath;
                }
                else
                {
                    printer.DirPrintLabelImage = null;

                    // Matches values that begin with two backslashes and a host name followed by
                    // backslash-separated segments, such as \\host\share or \\host\share$.
                    var regex = @"^(\\)(\\[\w\.-_]+)(\\{1}(([\w-][\w-\s]*[\w-]+[$$]?)|([\w-][$$]?$)))+";
                    if (System.Text.RegularExpressions.Regex.IsMatch(newVal, regex))
                    {
                        string message = LR.GetLog("Невозможно печатать на сетевой расшаренный принтер с правами службы NETWORK SERVICE. Читать подробнее ….");
                        MessageBox.Show(message, "ZalvaVik", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            return newVal;
        }
    }
}
