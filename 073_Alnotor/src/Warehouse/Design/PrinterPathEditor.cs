/*
 * Property-grid editor for a printer connection string in the environment editor. The printer and
 * its manager come from the EnvPropertiesWrapper being edited, and a changed value is copied onto
 * the printer. Choosing "Печать в изображение" clears the device-mode data, gives the printer a
 * name that is unique among its sibling nodes, asks for an output folder and refreshes the
 * manager's view. Any other value gets new device-mode data, clears the image folder and shows a
 * warning for network-share paths. Switching into or out of image printing also refreshes the
 * selected managers.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	internal class PrinterPathEditor : PrinterPathEditorBase
	{
		public PrinterPathEditor()
		{
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			string oldVal = (string)value;
			string newVal = base.EditValue(context, provider, value) as string;
            EnvPropertiesWrapper objectInstance = context.Instance as EnvPropertiesWrapper;
            // A context instance that is not an EnvPropertiesWrapper throws InvalidCastException
            // here.
            var printer = (Warehouse.Printer)((EnvPropertiesWrapper)context.Instance).Component;
            PrinterManager manager = objectInstance?.EnvHost.GetManager(printer) as PrinterManager;
			if (oldVal != newVal)
			{
                printer.ConnectionString = newVal;
                if (newVal == "Печать в изображение")
				{
                    printer.DevModeData = null;
                    // When a sibling node already uses this name, FindNewName derives a different
                    // name from the same base.
                    if (objectInstance.EnvHost.IsUniqueName(printer, newVal, "PrinterName", manager.ObjectNode.ParentNode.Nodes))
					{
                        printer.PrinterName = newVal;
					}
					else
					{
                        printer.PrinterName = objectInstance.EnvHost.FindNewName(@"Печать в изображение", "PrinterName", manager.ObjectNode.ParentNode.Nodes);
					}
					
					FolderBrowser2 browser = new FolderBrowser2();
					if( browser.ShowDialog(null) == DialogResult.OK )
                        printer.DirPrintLabelImage = browser.DirectoryPath;
                    manager.UpdateView();
				}
				else
				{
                    printer.DevModeData = PrinterSettingEditor.GetNewDevModeData(context, printer);
                     printer.DirPrintLabelImage = null;
                   
                    var regex = @"^(\\)(\\[\w\.-_]+)(\\{1}(([\w-][\w-\s]*[\w-]+[$$]?)|([\w-][$$]?$)))+";
                    if (System.Text.RegularExpressions.Regex.IsMatch(newVal, regex))
                    {
                        string message = LR.GetLog("Невозможно печатать на сетевой расшаренный принтер с правами службы NETWORK SERVICE. Читать подробнее ….");
                        MessageBox.Show(message, "ZalvaVik", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }


                }
				
				if (oldVal == "Печать в изображение" || newVal == "Печать в изображение")
				{
					objectInstance?.EnvHost.RefreshSelectedManagers();

                    // Image printing was chosen, but no folder was picked because the dialog was
                    // cancelled or DirPrintLabelImage was empty, so the manager checks the image
                    // printer.
                    if (newVal == "Печать в изображение" && string.IsNullOrEmpty(printer.DirPrintLabelImage))
					{
						manager?.CheckImagePrinter(true, null);
					}
				}
			}	
		
			return newVal;
		}
	}
}
