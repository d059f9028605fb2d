using System;
using System.ComponentModel;
using System.Drawing.Printing;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// The label's printer in the property grid: a list of the printers installed here. Written from its callers.
    /// </summary>
    public class PrinterSelector : ListTypeEditor
    {
        protected override void FillListBox(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            foreach (string printer in PrinterSettings.InstalledPrinters)
                lb.Items.Add(printer);
            lb.SelectedItem = value;

            base.FillListBox(context, provider, value);
        }
    }
}
