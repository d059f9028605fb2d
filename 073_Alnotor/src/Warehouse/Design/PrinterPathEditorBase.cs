/*
 * Base drop-down editor for printer paths that lists every printer installed on the machine.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Printing;

namespace Alnotor.Warehouse.Design
{
    internal abstract class PrinterPathEditorBase : UIListEditor
    {
        protected override ICollection GetListValues(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var printersList = PrinterSettings.InstalledPrinters;

            var printers = new string[printersList.Count + 1];
            // Slot zero holds a fixed print-to-image entry, so installed printers shift down one
            // place; two printers give three items.
            printers[0] = "Печать в изображение";
            for (int i = 0; i < printersList.Count; i++)
                printers[i + 1] = printersList[i];

            return printers;
        }
    }
}
