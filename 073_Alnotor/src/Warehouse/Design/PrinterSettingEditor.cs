/*
 * Lets a property grid edit a printer's settings, kept as a byte array of DEVMODE data, through
 * the Windows driver's document-properties dialog called via winspool. EditValue takes the Printer
 * from the wrapped component, loads the stored bytes into a PrinterSettings for that printer name,
 * and passes the main form's handle to EditPrinterSettings. It returns new DEVMODE bytes only when
 * the dialog ends with OK. EditPrinterSettings sizes a buffer, has the driver fill it from the
 * current DEVMODE, and copies the result back. A WPF print-ticket variant and a converter that
 * shows placeholder text sit alongside.
 */
using System;
using System.Drawing.Design;
using System.Printing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Alnotor.Warehouse;
using MultiLang;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	public class PrinterSettingEditor : UITypeEditor
	{
		/// <summary>
		/// Flags for fMode: prompt shows the dialog, in-buffer merges pDevModeInput and out-buffer
		/// writes pDevModeOutput; EditPrinterSettings combines them as 4|8|2 = 14.
		/// </summary>
		private const Int32 DM_PROMPT      = 4;
		private const Int32 DM_OUT_BUFFER  = 2;
		private const Int32 DM_IN_BUFFER   = 8;

		[DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int DocumentProperties(
			IntPtr hwnd,
			IntPtr hPrinter,
			[MarshalAs(UnmanagedType.LPWStr)]
			string pDeviceName,
			IntPtr pDevModeOutput,
			IntPtr pDevModeInput,
			Int32 fMode);

		[DllImport("winspool.drv", EntryPoint = "OpenPrinter", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, Int32 pDefault);

		[DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		public static extern bool ClosePrinter(IntPtr hPrinter);

		/// <summary>
		/// Modal makes the property grid show an ellipsis button that calls EditValue.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			// Without a context instance or a provider there is no Printer to read, so the base
			// editor handles the call.
			if (context == null || context.Instance == null || provider == null)
				return base.EditValue(context, provider, value);

			// The cast expects Instance to be an EnvPropertiesWrapper around a Printer; any other
			// type throws here, outside the try block.
			Printer printer = (Printer)((EnvPropertiesWrapper)context.Instance).Component;
			if (string.IsNullOrEmpty(printer.ConnectionString))
			{
				MessageBox.Show(TR.Translate("BLI60w-2064", "No printer selected!"));
				return value;
			}
			// This one connection string clears the setting to null instead of opening a dialog.
			if (printer.ConnectionString == "Печать в изображение")
			{
				return null;
			}
			try
			{
				byte[] data = null;
				if (value != null)
				{
					data = (byte[])value;
				}
				PrinterSettings printerSettings = new PrinterSettings();
				printerSettings.PrinterName = printer.ConnectionString;
				// A null value keeps the driver's default DEVMODE, so a first edit starts from the
				// defaults.
				if (data != null)
				{
					printerSettings.SetDevModeData(data);
				}
				IntPtr Handle = ((Control)((EnvPropertiesWrapper)context.Instance).EnvHost.MainForm).Handle;
				DialogResult dr = EditPrinterSettings(printerSettings, Handle);
				if (dr == DialogResult.OK)
				{
					return printerSettings.GetDevModeData();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			// Reached on cancel or after an exception, so the earlier bytes stay unchanged.
			return value;
		}

		/// <summary>
		/// Works like EditValue but always starts from defaults and gives null on cancel or error;
		/// without a wrapper the dialog gets a zero owner handle.
		/// </summary>
		public static byte[] GetNewDevModeData(System.ComponentModel.ITypeDescriptorContext context, Alnotor.Warehouse.Printer printer)
		{
			try
			{
				PrinterSettings printerSettings = new PrinterSettings();
				printerSettings.PrinterName = printer.ConnectionString;
				IntPtr mainHandle = IntPtr.Zero;
				var wrapper = context.Instance as EnvPropertiesWrapper;
				if (wrapper != null)
				{
					mainHandle = ((Control)wrapper.EnvHost.MainForm).Handle;
				}

				DialogResult dr = EditPrinterSettings(printerSettings, mainHandle);
				if (dr == DialogResult.OK)
				{
					return printerSettings.GetDevModeData();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			return null;
		}


		/// <summary>
		/// DocumentProperties with fMode 0 and no buffers returns the full DEVMODE size in bytes,
		/// driver-private part included; -1 means OpenPrinter failed.
		/// </summary>
		private static int GetSizeNeeded(PrinterSettings printerSettings, IntPtr Handle)
		{
			IntPtr hPrinter;
			if (!OpenPrinter(printerSettings.PrinterName, out hPrinter, 0))
				return -1;
			int sizeNeeded = DocumentProperties(Handle, hPrinter, printerSettings.PrinterName, IntPtr.Zero, IntPtr.Zero, 0);
			ClosePrinter(hPrinter);
			return sizeNeeded;
		}

		/// <summary>
		/// Searches only the local print server's queues by exact FullName and returns null when
		/// none matches.
		/// </summary>
		public static PrintQueue GetPrinterQueue(string printerName)
		{
			PrintServer printServer = new PrintServer();
			PrintQueueCollection printQueueCollection = printServer.GetPrintQueues();
			foreach (PrintQueue printQueue in printQueueCollection)
			{
				if (printQueue.FullName == printerName)
					return printQueue;
			}
			return null;
		}

		/// <summary>
		/// The data argument holds PrintTicket XML and is replaced only when the dialog returns
		/// true.
		/// </summary>
		public static DialogResult EditPrinterXamlSettings(Printer printer, ref byte[] data)
		{
			System.Windows.Controls.PrintDialog pd = new System.Windows.Controls.PrintDialog();
			PrintQueue queue = GetPrinterQueue(printer.ConnectionString);
			if (queue == null)
			{
				System.Windows.Forms.MessageBox.Show(string.Format(TR.Translate("BLI62A-2065", "{0}printer not found"), printer.ConnectionString));
				return DialogResult.Cancel;
			}

			pd.PrintQueue = queue;
			MemoryStream stream;
			if (data != null)
			{
				stream = new MemoryStream(data);
				pd.PrintTicket = new PrintTicket(stream);
			}

			if (pd.ShowDialog() != true)
				return DialogResult.Cancel;

			data = pd.PrintTicket.GetXmlStream().ToArray();

			return DialogResult.OK;
		}

		public static DialogResult EditPrinterSettings(PrinterSettings printerSettings, IntPtr Handle)
		{
			DialogResult ret = DialogResult.Cancel;

			// GetHdevmode gives a global-memory handle that must be locked for a pointer; it is
			// unlocked and freed at the end on both outcomes.
			IntPtr oldDevMode = printerSettings.GetHdevmode(printerSettings.DefaultPageSettings);
			IntPtr ptrDevMode = NativeMethods.GlobalLock( oldDevMode );

			Int32 dwNeeded = GetSizeNeeded(printerSettings, Handle);
			// If the printer could not be opened, the size is requested with no printer handle,
			// passing the locked DEVMODE.
			if (dwNeeded < 0)
			{
				dwNeeded = DocumentProperties(Handle, IntPtr.Zero, printerSettings.PrinterName, ptrDevMode, ptrDevMode, 0);
			}
			IntPtr newDevMode = Marshal.AllocHGlobal(dwNeeded);

			long result = MessageBoxEx.DocumentProperties(Handle,
				IntPtr.Zero,
				printerSettings.PrinterName,
				newDevMode,
				ptrDevMode,
				DM_PROMPT | DM_IN_BUFFER | DM_OUT_BUFFER);
			long IDOK = (long)1;
			// Only IDOK applies the new DEVMODE to the settings and their default page settings;
			// otherwise printerSettings stays as it was.
			if (result == IDOK)     // IDOK=1;
			{
				ret = DialogResult.OK;
				printerSettings.SetHdevmode(newDevMode);
				printerSettings.DefaultPageSettings.SetHdevmode(newDevMode);
			}
			NativeMethods.GlobalUnlock(oldDevMode); 
			NativeMethods.GlobalFree(oldDevMode);
			Marshal.FreeHGlobal(newDevMode);
			return ret;
		}


	}


	public class PrinterSettingTypeConverter : TypeConverter
	{
		public PrinterSettingTypeConverter()
		{
		}

		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destType)
		{
			return (destType == typeof(string));
		}

		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			// The grid shows placeholder text instead of bytes; a null value selects the
			// not-selected text.
			string modifier = TR.Translate("BLI62A-2066", "<Printer Settings...>");
			if (value == null)
				modifier = TR.Translate("BLI62A-2067", "<Printer settings are not selected...>");

			return modifier;
		}
	}
}
